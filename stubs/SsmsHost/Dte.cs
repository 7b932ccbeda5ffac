// Part of the SSMS stand-in program (SQL Server Management Studio is not available here): the DTE automation objects
// the add-in asks for. The add-in casts them to its own copies of the EnvDTE types, so they are handed out as
// ComStandIn objects named by the types' full names.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.DbForge.Integration.Interfaces;

namespace SsmsHost
{
	/// <summary>
	/// The host's automation object (EnvDTE80.DTE2) and service provider.
	/// </summary>
	public class Dte : IServiceProvider
	{
		private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
		private readonly MainForm mainForm;

		public Dte(MainForm mainForm)
		{
			this.mainForm = mainForm;
			Automation = ComStandIn.Create(this, "EnvDTE80.DTE2", "EnvDTE._DTE", "System.IServiceProvider");
			HostToolWindows = new HostToolWindows(mainForm);
			ToolWindows = ComStandIn.Create(HostToolWindows, "EnvDTE80.ToolWindows");
			Events = ComStandIn.Create(this, "EnvDTE.Events");
		}

		/// <summary>
		/// The object handed to the add-in as its DTE.
		/// </summary>
		public object Automation { get; }

		public DteEvents DTEEvents { get; } = new DteEvents();

		public void AddService(Type serviceType, object service)
		{
			services[serviceType] = service;
		}

		public object GetService(Type serviceType)
		{
			object service;
			return services.TryGetValue(serviceType, out service) ? service : null;
		}

		public string Name => "SQL Server Management Studio stand-in";

		public object Events { get; }

		public object ActiveDocument => mainForm.ActiveQueryDocument?.Automation;

		public object ToolWindows { get; }

		public HostToolWindows HostToolWindows { get; }
	}

	public class DteEvents : EnvDTE.DTEEvents
	{
		public event EnvDTE._dispDTEEvents_OnStartupCompleteEventHandler OnStartupComplete;

		public event EnvDTE._dispDTEEvents_OnBeginShutdownEventHandler OnBeginShutdown;

		public event EnvDTE._dispDTEEvents_ModeChangedEventHandler ModeChanged;

		public event EnvDTE._dispDTEEvents_OnMacrosRuntimeResetEventHandler OnMacrosRuntimeReset;

		public void RaiseOnBeginShutdown()
		{
			OnBeginShutdown?.Invoke();
		}
	}

	/// <summary>
	/// A query window of the host: its SQL text (EnvDTE.Document, EnvDTE.TextSelection), and the connection it runs on.
	/// </summary>
	public class QueryDocument : TextBox, ISupportConnection
	{
		private static readonly System.Drawing.Font QueryFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10);

		public QueryDocument(string name)
		{
			Multiline = true;
			ScrollBars = ScrollBars.Both;
			Dock = DockStyle.Fill;
			Font = QueryFont;
			Name = name;
			Automation = ComStandIn.Create(this, "EnvDTE.Document", "EnvDTE.TextSelection");
		}

		public object Automation { get; }

		public string FullName => Name;

		public object Selection => Automation;

		public string ConnectionString { get; private set; }

		public string Database { get; private set; }

		public void Insert(string text, int vsInsertFlagsCollapseToEndValue)
		{
			SelectedText = text;
		}

		public void SetConnection(string connectionString, string database)
		{
			ConnectionString = connectionString;
			Database = database;
		}
	}

	/// <summary>
	/// The host's tool windows (EnvDTE80.ToolWindows): its error list.
	/// </summary>
	public class HostToolWindows
	{
		private readonly MainForm mainForm;

		public HostToolWindows(MainForm mainForm)
		{
			this.mainForm = mainForm;
			ErrorList = ComStandIn.Create(this, "EnvDTE80.ErrorList", "EnvDTE80.ErrorItems", "EnvDTE.Window");
		}

		public object GetToolWindow(string name)
		{
			return name == "Error List" ? ErrorList : null;
		}

		public object ErrorList { get; }

		public object Parent => ErrorList;

		public object ErrorItems => ErrorList;

		public int Count => mainForm.ErrorList.Items.Count;

		public bool Visible
		{
			get { return mainForm.ErrorList.Visible; }
			set { mainForm.ErrorList.Visible = value; }
		}

		public string Caption { get; set; } = "Error List";

		public void Activate()
		{
			TabPage page = (TabPage)mainForm.ErrorList.Parent;
			((TabControl)page.Parent).SelectedTab = page;
			Visible = true;
		}

		public void Close(object saveChanges)
		{
			Visible = false;
		}

		public void SetTabPicture(object picture)
		{
		}
	}
}
