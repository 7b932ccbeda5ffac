// The SSMS stand-in program (SQL Server Management Studio is not available here): a main window with Object Explorer,
// a document area, an error list and a log. It connects to the server its settings name and loads the add-in's
// package the way SSMS does: creates it, starts it, then tells it the shell is initialized.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Devart.DbForge.Integration;
using Microsoft.VisualStudio.Shell.Interop;

namespace SsmsHost
{
	public class MainForm : Form
	{
		private readonly TabControl documents = new TabControl { Dock = DockStyle.Fill };
		private readonly TextBox logBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
		private readonly LogListener logListener;
		private int queryCount;

		public MainForm()
		{
			Text = "SQL Server Management Studio (stand-in)";
			Size = new Size(1100, 750);
			Dte = new Dte(this);
			ObjectExplorer = new ObjectExplorerService();
			SplitContainer main = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
			SplitContainer right = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel2 };
			TabControl bottom = new TabControl { Dock = DockStyle.Fill };
			bottom.TabPages.Add(new TabPage("Output") { Controls = { logBox } });
			bottom.TabPages.Add(new TabPage("Error List") { Controls = { ErrorList } });
			main.Panel1.Controls.Add(ObjectExplorer.Tree);
			main.Panel2.Controls.Add(right);
			right.Panel1.Controls.Add(documents);
			documents.Deselected += (sender, e) => NotifyFrame(e.TabPage, __FRAMESHOW.FRAMESHOW_TabDeactivated);
			documents.Selected += (sender, e) => NotifyFrame(e.TabPage, __FRAMESHOW.FRAMESHOW_TabActivated);
			right.Panel2.Controls.Add(bottom);
			Controls.Add(main);
			Controls.Add(CreateMenu());
			main.SplitterDistance = 300;
			right.SplitterDistance = right.Height - 200;
			Trace.Listeners.Add(logListener = new LogListener(this));
			Application.ThreadException += OnThreadException;
			ScriptFactory.NewScriptOpener = OpenBlankScript;
			Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.VsExternalFilesManager.ExternalFilesProject = ComStandIn.Create<IVsProject>(new ExternalFilesProject(this));
		}

		public Dte Dte { get; }

		public ObjectExplorerService ObjectExplorer { get; }

		public VsShellHandler VsShell { get; private set; }

		public IVsShell VsShellService { get; private set; }

		public SqlVsPackage Package { get; private set; }

		public ListView ErrorList { get; } = new ListView { Dock = DockStyle.Fill, View = View.Details };

		/// <summary>
		/// The errors the add-in lists, shown in <see cref="ErrorList"/>.
		/// </summary>
		public ErrorListPane Errors { get; private set; }

		public List<WindowFrame> Frames { get; } = new List<WindowFrame>();

		public string Log => logBox.Text;

		/// <summary>
		/// The query window shown in the document area, if the active tab is one.
		/// </summary>
		public QueryDocument ActiveQueryDocument => documents.SelectedTab?.Controls.OfType<QueryDocument>().FirstOrDefault();

		/// <summary>
		/// Registers the shell's services, loads the add-in's package and connects Object Explorer to the server.
		/// </summary>
		public void Start()
		{
			VsShell = new VsShellHandler(new UIDataSource().Automation);
			VsShellService = ComStandIn.Create<IVsShell>(VsShell, typeof(SVsShell));
			Dte.AddService(typeof(SVsShell), VsShellService);
			Dte.AddService(typeof(SVsUIShell), ComStandIn.Create<IVsUIShell>(new UiShellHandler(this), typeof(SVsUIShell), typeof(IVsUIShell7)));
			IVsUIShellOpenDocument openDocument = ComStandIn.Create<IVsUIShellOpenDocument>(new OpenDocumentHandler(this), typeof(SVsUIShellOpenDocument), typeof(IVsRunningDocumentTable4));
			foreach (Type service in new[] { typeof(SVsUIShellOpenDocument), typeof(IVsUIShellOpenDocument), typeof(IVsRunningDocumentTable) })
				Dte.AddService(service, openDocument);
			Dte.AddService(typeof(IObjectExplorerService), ObjectExplorer);
			// The package loads at start, before the user connects Object Explorer.
			string packageType = ConfigurationManager.AppSettings["Package"];
			Package = (SqlVsPackage)Activator.CreateInstance(typeof(SqlVsPackage).Assembly.GetType(packageType, true));
			// By reflection: Start takes the add-in's own copy of EnvDTE80.DTE2, which Mono does not unify with the SDK's.
			typeof(SqlVsPackage).GetMethod("Start").Invoke(Package, new[] { Dte.Automation, VsShellService });
			VsShell.RaiseShellInitialized();
			string provider = ConfigurationManager.AppSettings["SqlProvider"];
			string connectionString = ConfigurationManager.AppSettings["ServerConnectionString"];
			try
			{
				TreeNode server = ObjectExplorer.Connect(DbProviderFactories.GetFactory(provider), connectionString);
				server.Expand();
				server.Nodes[0].Expand();
			}
			catch (Exception exception)
			{
				Trace.TraceError("Cannot connect to {0}: {1}", connectionString, exception.Message);
			}
			// In place of the add-in's error list service, whose VS SDK error list provider needs WPF.
			Errors = new ErrorListPane(ErrorList, Dte.HostToolWindows.ErrorList);
			Devart.Shell.ServiceManager.AddService<Devart.Shell.IErrorListService>(Errors);
			object commandTarget = ((IServiceProvider)Package).GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget));
			Trace.TraceInformation("Package {0} loaded; its command target is {1}.", packageType, commandTarget?.GetType().FullName);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Start();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (Package == null)
				return;
			int canClose;
			((IVsPackage)Package).QueryClose(out canClose);
			e.Cancel = canClose == 0;
			if (canClose != 0)
			{
				Dte.DTEEvents.RaiseOnBeginShutdown();
				((IVsPackage)Package).Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			Trace.Listeners.Remove(logListener);
			Application.ThreadException -= OnThreadException;
			base.Dispose(disposing);
		}

		/// <summary>
		/// An error of a window's event is logged, as SSMS does, instead of ending the program.
		/// </summary>
		private static void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			Trace.TraceError(e.Exception.ToString());
		}

		/// <summary>
		/// The add-in's menu, filled from the package's command table: each item's state and run go through the package's command target.
		/// </summary>
		private MenuStrip CreateMenu()
		{
			ToolStripMenuItem addinMenu = new ToolStripMenuItem("dbForge");
			foreach (PackageCommands.Entry entry in PackageCommands.All)
			{
				uint id = entry.Id;
				addinMenu.DropDownItems.Add(new ToolStripMenuItem(entry.Text, null, (sender, e) => ExecCommand(id)) { Tag = id });
			}
			addinMenu.DropDownOpening += (sender, e) =>
			{
				foreach (ToolStripMenuItem item in addinMenu.DropDownItems)
				{
					string text;
					Microsoft.VisualStudio.OLE.Interop.OLECMDF status = QueryCommand((uint)item.Tag, out text);
					item.Enabled = status.HasFlag(Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED);
					item.Visible = !status.HasFlag(Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_INVISIBLE);
					item.Text = text ?? item.Text;
				}
			};
			return new MenuStrip { Items = { addinMenu } };
		}

		private Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget CommandTarget => ((IServiceProvider)Package)?.GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget)) as Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget;

		/// <summary>
		/// Asks the package's command target for the state and text of the command <paramref name="id"/>.
		/// </summary>
		public Microsoft.VisualStudio.OLE.Interop.OLECMDF QueryCommand(uint id, out string text)
		{
			Guid group = PackageCommands.CommandSet;
			Microsoft.VisualStudio.OLE.Interop.OLECMD[] commands = { new Microsoft.VisualStudio.OLE.Interop.OLECMD { cmdID = id } };
			const int length = 256;
			IntPtr commandText = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(12 + length * 2);
			try
			{
				System.Runtime.InteropServices.Marshal.WriteInt32(commandText, 0, 1);
				System.Runtime.InteropServices.Marshal.WriteInt32(commandText, 4, 0);
				System.Runtime.InteropServices.Marshal.WriteInt32(commandText, 8, length);
				System.Runtime.InteropServices.Marshal.WriteInt16(commandText, 12, 0);
				CommandTarget.QueryStatus(ref group, 1, commands, commandText);
				int actual = System.Runtime.InteropServices.Marshal.ReadInt32(commandText, 4);
				text = actual > 0 ? System.Runtime.InteropServices.Marshal.PtrToStringUni(commandText + 12) : null;
			}
			finally
			{
				System.Runtime.InteropServices.Marshal.FreeCoTaskMem(commandText);
			}
			return (Microsoft.VisualStudio.OLE.Interop.OLECMDF)commands[0].cmdf;
		}

		public int ExecCommand(uint id)
		{
			Guid group = PackageCommands.CommandSet;
			return CommandTarget.Exec(ref group, id, 0, IntPtr.Zero, IntPtr.Zero);
		}

		public WindowFrame AddFrame(WindowFrame frame)
		{
			Frames.Add(frame);
			return frame;
		}

		public void ShowPage(TabPage page, bool activate)
		{
			if (!documents.TabPages.Contains(page))
				documents.TabPages.Add(page);
			if (activate)
				documents.SelectedTab = page;
		}

		/// <summary>
		/// Tells the view helper of the frame in <paramref name="page"/> that its tab was shown or left, as the shell does.
		/// </summary>
		private void NotifyFrame(TabPage page, __FRAMESHOW show)
		{
			object helper;
			WindowFrame frame = Frames.FirstOrDefault(f => f.Page == page);
			if (frame != null && frame.GetProperty((int)__VSFPROPID.VSFPROPID_ViewHelper, out helper) == 0)
				(helper as IVsWindowFrameNotify)?.OnShow((int)show);
		}

		public void HidePage(TabPage page)
		{
			documents.TabPages.Remove(page);
		}

		public void ClosePage(WindowFrame frame)
		{
			HidePage(frame.Page);
			Frames.Remove(frame);
		}

		/// <summary>
		/// Opens a new query window and makes it the active document.
		/// </summary>
		private void OpenBlankScript(ScriptType scriptType)
		{
			string name = string.Format("SQLQuery{0}.{1}", ++queryCount, scriptType == ScriptType.Xml ? "xml" : scriptType == ScriptType.PlainText ? "txt" : "sql");
			WindowFrame frame = AddFrame(new WindowFrame(this, Guid.Empty, name, new QueryDocument(name), name));
			frame.Show();
		}

		private class LogListener : TraceListener
		{
			private readonly MainForm form;

			public LogListener(MainForm form)
			{
				this.form = form;
			}

			/// <summary>
			/// Writes <paramref name="message"/> to the log box on the UI thread (a background worker's message is posted to it).
			/// </summary>
			public override void Write(string message)
			{
				if (form.logBox.InvokeRequired)
				{
					form.logBox.BeginInvoke(new Action<string>(Write), message);
					return;
				}
				form.logBox.AppendText(message);
				Console.Write(message);
			}

			public override void WriteLine(string message)
			{
				Write(message + Environment.NewLine);
			}
		}
	}
}
