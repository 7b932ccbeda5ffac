// Part of the SSMS stand-in program (SQL Server Management Studio is not available here): the Visual Studio shell
// services the add-in asks for (IVsShell, IVsUIShell, IVsUIShell7, IVsUIShellOpenDocument), window frames over the
// host's tabs, and the main window's UI data source.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.VisualStudio.Shell.Interop;

namespace SsmsHost
{
	/// <summary>
	/// IVsShell: shell properties and their change events.
	/// </summary>
	public class VsShellHandler
	{
		private readonly Dictionary<uint, IVsShellPropertyEvents> sinks = new Dictionary<uint, IVsShellPropertyEvents>();
		private readonly object dataSource;
		private uint nextCookie = 1;

		public VsShellHandler(object dataSource)
		{
			this.dataSource = dataSource;
		}

		public bool ShellInitialized { get; private set; }

		public int GetProperty(int propid, out object value)
		{
			switch (propid)
			{
				case (int)__VSSPROPID4.VSSPROPID_ShellInitialized:
					value = ShellInitialized;
					return 0;
				case (int)__VSSPROPID4.VSSPROPID_MainWindowDataSource:
					value = dataSource;
					return 0;
			}
			// Only the two properties above are answered; any other gives a failure code, while
			// the Visual Studio shell answers many more.
			value = null;
			return -2147467263;
		}

		public int AdviseShellPropertyChanges(IVsShellPropertyEvents sink, out uint cookie)
		{
			sinks[cookie = nextCookie++] = sink;
			return 0;
		}

		public int UnadviseShellPropertyChanges(uint cookie)
		{
			sinks.Remove(cookie);
			return 0;
		}

		/// <summary>
		/// Tells the advised packages that the shell has started.
		/// </summary>
		public void RaiseShellInitialized()
		{
			ShellInitialized = true;
			foreach (IVsShellPropertyEvents sink in sinks.Values.ToList())
				sink.OnShellPropertyChange((int)__VSSPROPID4.VSSPROPID_ShellInitialized, true);
		}
	}

	/// <summary>
	/// A window frame: a tab of the main window's document area.
	/// </summary>
	public class WindowFrame
	{
		private readonly MainForm mainForm;
		private readonly Dictionary<int, object> properties = new Dictionary<int, object>();

		public WindowFrame(MainForm mainForm, Guid persistenceSlot, string caption, object view, string moniker)
		{
			this.mainForm = mainForm;
			PersistenceSlot = persistenceSlot;
			Moniker = moniker;
			View = view;
			Page = new TabPage(caption);
			Control control = view as Control ?? new Label { Text = Convert.ToString(view) };
			control.Dock = DockStyle.Fill;
			Page.Controls.Add(control);
			Frame = ComStandIn.Create<IVsWindowFrame>(this);
		}

		public IVsWindowFrame Frame { get; }

		public TabPage Page { get; }

		public Guid PersistenceSlot { get; }

		public string Moniker { get; }

		public object View { get; }

		public int Show()
		{
			mainForm.ShowPage(Page, true);
			return 0;
		}

		public int ShowNoActivate()
		{
			mainForm.ShowPage(Page, false);
			return 0;
		}

		public int Hide()
		{
			mainForm.HidePage(Page);
			return 0;
		}

		public int IsVisible()
		{
			return Page.Parent != null ? 0 : 1;
		}

		public int CloseFrame(uint options)
		{
			// The options are ignored, so no save prompt comes up; Visual Studio honours its close
			// options, such as prompting to save.
			mainForm.ClosePage(this);
			return 0;
		}

		public int GetProperty(int propid, out object value)
		{
			switch (propid)
			{
				case (int)__VSFPROPID.VSFPROPID_DocView:
					value = View;
					return 0;
				case (int)__VSFPROPID.VSFPROPID_Caption:
					value = Page.Text;
					return 0;
			}
			return properties.TryGetValue(propid, out value) ? 0 : -2147467259;
		}

		public int SetProperty(int propid, object value)
		{
			if (propid == (int)__VSFPROPID.VSFPROPID_Caption)
				Page.Text = Convert.ToString(value);
			properties[propid] = value;
			return 0;
		}

		public int GetGuidProperty(int propid, out Guid value)
		{
			value = propid == (int)__VSFPROPID.VSFPROPID_GuidPersistenceSlot ? PersistenceSlot : Guid.Empty;
			return 0;
		}
	}

	/// <summary>
	/// IVsUIShell: the main window, tool windows and the Properties window; IVsUIShell7: the frames' events.
	/// </summary>
	public class UiShellHandler
	{
		private readonly MainForm mainForm;
		private readonly Dictionary<uint, IVsWindowFrameEvents> frameEventSinks = new Dictionary<uint, IVsWindowFrameEvents>();
		private uint nextCookie = 1;

		public UiShellHandler(MainForm mainForm)
		{
			this.mainForm = mainForm;
		}

		public int GetDialogOwnerHwnd(out IntPtr handle)
		{
			handle = mainForm.Handle;
			return 0;
		}

		public int FindToolWindow(uint flags, ref Guid persistenceSlot, out IVsWindowFrame frame)
		{
			// The flags are ignored, so a missing window is never created here, whereas Visual
			// Studio creates it when asked to force creation.
			Guid slot = persistenceSlot;
			frame = mainForm.Frames.FirstOrDefault(f => f.PersistenceSlot == slot)?.Frame;
			return frame != null ? 0 : -2147467259;
		}

		public int CreateToolWindow(uint flags, uint toolWindowId, object tool, ref Guid toolClassId, ref Guid persistenceSlot, ref Guid autoActivate, Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider, string caption, int[] defaultPosition, out IVsWindowFrame frame)
		{
			frame = mainForm.AddFrame(new WindowFrame(mainForm, persistenceSlot, caption, tool, null)).Frame;
			foreach (IVsWindowFrameEvents sink in frameEventSinks.Values.ToList())
				sink.OnFrameCreated(frame);
			return 0;
		}

		public uint AdviseWindowFrameEvents(IVsWindowFrameEvents eventSink)
		{
			frameEventSinks[nextCookie] = eventSink;
			return nextCookie++;
		}

		public void UnadviseWindowFrameEvents(uint cookie)
		{
			frameEventSinks.Remove(cookie);
		}

		public int RefreshPropertyBrowser(int dispid)
		{
			// Does nothing in this stub; Visual Studio refreshes the Properties window here.
			return 0;
		}
	}

	/// <summary>
	/// IVsUIShellOpenDocument and IVsRunningDocumentTable4: the open documents by moniker.
	/// </summary>
	public class OpenDocumentHandler
	{
		private readonly MainForm mainForm;

		public OpenDocumentHandler(MainForm mainForm)
		{
			this.mainForm = mainForm;
		}

		private int IndexOf(string document)
		{
			return mainForm.Frames.FindIndex(f => string.Equals(f.Moniker, document, StringComparison.OrdinalIgnoreCase));
		}

		public bool IsMonikerValid(string document)
		{
			return IndexOf(document) >= 0;
		}

		public uint GetDocumentCookie(string document)
		{
			// The cookie is the tab's position plus one, so it moves when an earlier tab closes,
			// unlike a running document table cookie, which stays fixed while the document is
			// open.
			return (uint)(IndexOf(document) + 1);
		}

		public void GetDocumentHierarchyItem(uint cookie, out IVsHierarchy hierarchy, out uint itemId)
		{
			hierarchy = null;
			itemId = cookie;
		}

		public int IsDocumentOpen(IVsUIHierarchy hierarchyCaller, uint itemIdCaller, string document, ref Guid logicalView, uint flags, out IVsUIHierarchy hierarchyOpen, uint[] itemIdOpen, out IVsWindowFrame frame, out int open)
		{
			hierarchyOpen = null;
			int index = IndexOf(document);
			frame = index >= 0 ? mainForm.Frames[index].Frame : null;
			open = index >= 0 ? 1 : 0;
			return 0;
		}
	}

	/// <summary>
	/// The main window's UI data source (the add-in's IVsUIDataSource): named values and their change events.
	/// </summary>
	public class UIDataSource
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private readonly Dictionary<uint, object> sinks = new Dictionary<uint, object>();
		private uint nextCookie = 1;

		public UIDataSource()
		{
			Automation = ComStandIn.Create(this, "Microsoft.VisualStudio.Shell.Interop.IVsUIDataSource", "Microsoft.VisualStudio.Shell.Interop.IVsUISimpleDataSource");
		}

		public object Automation { get; }

		public int GetValue(string prop, out object value)
		{
			return values.TryGetValue(prop, out value) ? 0 : -2147467259;
		}

		public int SetValue(string prop, object value)
		{
			object old;
			values.TryGetValue(prop, out old);
			values[prop] = value;
			foreach (object sink in sinks.Values.ToList())
				sink.GetType().GetMethod("OnPropertyChanged").Invoke(sink, new[] { Automation, prop, old, value });
			return 0;
		}

		public int AdvisePropertyChangeEvents(object advise, out uint cookie)
		{
			sinks[cookie = nextCookie++] = advise;
			return 0;
		}

		public int UnadvisePropertyChangeEvents(uint cookie)
		{
			sinks.Remove(cookie);
			return 0;
		}
	}
}
