/*
 * Tests tool windows, document opening and command routing, each against a freshly started host.
 * Tool windows are made through IToolWindowManager once it is initialized with the host's
 * automation object. A window's shown state is kept per id across host restarts, so one id is
 * reused through three hosts and its stored entry is deleted at the end. Commands of the package's
 * command set are answered by an ICommandTarget registered with ServiceManager.Commands, or,
 * inside a tool-window pane, by the pane's hosted control.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using SsmsHost;
using Xunit;

namespace DbForge.Tests
{
	/// <summary>
	/// An empty control type handed to the manager, which builds the window's view from it; GetView
	/// is checked to be of this type.
	/// </summary>
	public class ToolWindowView : UserControl, IAddinView
	{
	}

	public class IntegrationWindowTests
	{
		private static ISsmsToolWindow CreateToolWindow(MainForm host, Guid id)
		{
			IToolWindowManager manager = ServiceManager.GetService<IToolWindowManager>();
			// Initialize takes the add-in's own copies of the EnvDTE types: called by reflection, as the host does.
			typeof(IToolWindowManager).GetMethod("Initialize").Invoke(manager, new[] { null, host.Dte.Automation });
			// The id string is the window's key: frames are matched by PersistenceSlot, and the
			// service finds the window by the same Guid. Session is the caption.
			return manager.Create(typeof(ToolWindowView), id.ToString(), "Session", null);
		}

		[Fact]
		public void ToolWindowShowsItsViewAndItsVisibilitySurvivesARestart()
		{
			// One id is used across all three hosts, so what the first host stores for the window
			// is read back by the second and the third.
			Guid id = Guid.NewGuid();
			using (HostFixture fixture = new HostFixture())
			{
				ISsmsToolWindow window = CreateToolWindow(fixture.Host, id);
				window.Activate();
				Assert.IsType<ToolWindowView>(window.GetView());
				// The view must be the very control placed first on the page of the frame whose
				// slot is the id.
				Assert.Same(window.GetView(), fixture.Host.Frames.Single(f => f.PersistenceSlot == id).Page.Controls[0]);
				Assert.True(ServiceManager.Windows.FindToolWindow(id).Visible);
			}
			using (HostFixture fixture = new HostFixture())
			{
				CreateToolWindow(fixture.Host, id);
				// In the second host the service reports the window visible after creation, while
				// its page is not yet placed in any tab control.
				Assert.Null(fixture.Host.Frames.Single(f => f.PersistenceSlot == id).Page.Parent);
				Assert.True(ServiceManager.Windows.FindToolWindow(id).Visible);
			}
			// The window service loaded before the window is created: the window is shown when it is created.
			using (HostFixture fixture = new HostFixture())
			{
				// Before creation in the third host the service reports the window hidden, and
				// creating it places its page in a tab control.
				Assert.False(ServiceManager.Windows.FindToolWindow(id).Visible);
				CreateToolWindow(fixture.Host, id);
				Assert.NotNull(fixture.Host.Frames.Single(f => f.PersistenceSlot == id).Page.Parent);
			}
			// Removes this id's per-user registry key, written in braces by the "B" format, so the
			// stored state does not carry into later runs.
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Devart\dbForge\ToolWindows\" + id.ToString("B"));
		}

		[Fact]
		public void SqlDocumentOpensWithTheTextAndTheConnection()
		{
			using (HostFixture fixture = new HostFixture())
			{
				// The arguments are text, connection string, provider id and database, each read
				// back from the host's active query document.
				ServiceManager.GetService<IOpenDocumentProvider>().OpenSqlDocument("SELECT * FROM dbo.Orders", "Data Source=(local);Initial Catalog=Sales", Constants.SqlProviderId, "Sales");
				QueryDocument document = fixture.Host.ActiveQueryDocument;
				Assert.Equal("SELECT * FROM dbo.Orders", document.Text);
				Assert.Equal("Sales", document.Database);
				Assert.Equal("Data Source=(local);Initial Catalog=Sales", document.ConnectionString);
				// A file opens through the host's external files project.
				string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".sql");
				System.IO.File.WriteAllText(file, "SELECT * FROM dbo.Products");
				ServiceManager.GetService<IOpenDocumentProvider>().OpenDocumentFromFile(file, "Data Source=(local);Initial Catalog=Inventory", Constants.SqlProviderId, "Inventory");
				// The file is deleted right after opening and before the asserts, so the text
				// checked must already be held by the opened document.
				System.IO.File.Delete(file);
				document = fixture.Host.ActiveQueryDocument;
				Assert.Equal(file, document.FullName);
				Assert.Equal("SELECT * FROM dbo.Products", document.Text);
				Assert.Equal("Inventory", document.Database);
				Assert.Equal("Data Source=(local);Initial Catalog=Inventory", document.ConnectionString);
			}
		}
	}
}

namespace DbForge.Tests
{
	using Devart.DbForge.Integration;
	using Microsoft.VisualStudio.OLE.Interop;

	public class CommandRoutingTests
	{
		private class UpdateDatabaseTarget : System.Windows.Forms.UserControl, ICommandTarget
		{
			/// <summary>
			/// Counts the UpdateDatabase invocations that reach this target.
			/// </summary>
			public int Invoked;

			public string ShortcutContext => null;

			/// <summary>
			/// Left empty, because this target answers through UpdateCommand and InvokeCommand,
			/// which check the command name themselves.
			/// </summary>
			public void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke, CommandHandler update)
			{
			}

			public CommandStatus UpdateCommand(ICommand command, object instance)
			{
				// Any other command is reported Unsupported. For UpdateDatabase, Enabled is set,
				// which the host's status shows as OLECMDF_ENABLED.
				if (command.Name != "UpdateDatabase")
					return CommandStatus.Unsupported;
				command.Enabled = true;
				return CommandStatus.Supported;
			}

			public CommandStatus InvokeCommand(ICommand command, object instance)
			{
				if (command.Name != "UpdateDatabase")
					return CommandStatus.Unsupported;
				Invoked++;
				return CommandStatus.Supported;
			}
		}

		/// <summary>
		/// The shell's services as a pane's site: none.
		/// </summary>
		private class NoServices : Microsoft.VisualStudio.OLE.Interop.IServiceProvider
		{
			public int QueryService(ref Guid service, ref Guid riid, out IntPtr result)
			{
				result = IntPtr.Zero;
				// A negative HRESULT is a COM failure and the out pointer stays zero, so every
				// service lookup through this site fails.
				return -2147467262;
			}
		}

		[Fact]
		public void AddinCommandIsAnsweredByTheModuleThroughThePackagesCommandTargetAndByAPanesControl()
		{
			using (HostFixture fixture = new HostFixture())
			{
				string text;
				// With no target registered, the command is supported and has its text, but it is
				// not enabled.
				OLECMDF status = fixture.Host.QueryCommand(PackageCommands.All[0].Id, out text);
				Assert.Equal(OLECMDF.OLECMDF_SUPPORTED, status);
				Assert.Equal("Update Database", text);
				UpdateDatabaseTarget target = new UpdateDatabaseTarget();
				ServiceManager.Commands.RegisterCommandHandler(target);
				// Registering the target adds the enabled flag, because its UpdateCommand sets
				// Enabled.
				Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, fixture.Host.QueryCommand(PackageCommands.All[0].Id, out text));
				// 0 is the success result of ExecCommand, and the target's count rises to 1.
				Assert.Equal(0, fixture.Host.ExecCommand(PackageCommands.All[0].Id));
				Assert.Equal(1, target.Invoked);
				// A package tool-window pane, sited as the shell sites it, answers for its hosted control.
				DocumentSessionPane pane = new DocumentSessionPane();
				((Microsoft.VisualStudio.Shell.Interop.IVsWindowPane)pane).SetSite(new NoServices());
				UpdateDatabaseTarget hostedControl = new UpdateDatabaseTarget();
				hostedControl.CreateControl();
				((VsToolWindow)ServiceManager.Windows.FindToolWindow(typeof(DocumentSessionPane).GUID)).HostedControl = hostedControl;
				// QueryStatus fills in the cmdf of each OLECMD passed to it; here there is one
				// entry, for the first package command in its command set.
				Guid group = PackageCommands.CommandSet;
				OLECMD[] commands = { new OLECMD { cmdID = PackageCommands.All[0].Id } };
				Assert.Equal(0, pane.QueryStatus(ref group, 1, commands, IntPtr.Zero));
				Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, (OLECMDF)commands[0].cmdf);
				Assert.Equal(0, pane.Exec(ref group, PackageCommands.All[0].Id, 0, IntPtr.Zero, IntPtr.Zero));
				Assert.Equal(1, hostedControl.Invoked);
				// The pane sends the command to its hosted control only, so the registered
				// target's count stays at 1.
				Assert.Equal(1, target.Invoked);
			}
		}
	}
}
