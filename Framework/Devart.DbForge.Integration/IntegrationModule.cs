using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using App.Integration;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;

namespace Devart.DbForge.Integration
{
	public class AddInInitParameters
	{
		public DTE2 DTE { get; set; }
	}

	/// <summary>
	/// The shell as the add-in sees it inside the host.
	/// </summary>
	public class AddInShell : IShell
	{
		private readonly IVsUIShell uiShell;

		public AddInShell(AddInInitParameters initParameters, IVsUIShell uiShell)
		{
			InitParameters = initParameters;
			this.uiShell = uiShell;
		}

		public IdeType IdeType => IdeType.SSMS;

		public object InitParameters { get; }

		public IWin32Window MainWindow
		{
			get
			{
				IntPtr handle;
				// Null when there is no UI shell or the call returns a failing HRESULT.
				if (uiShell == null || uiShell.GetDialogOwnerHwnd(out handle) != 0)
					return null;
				// A handle that no WinForms control owns is wrapped so it can still serve as an
				// owner.
				return Control.FromHandle(handle) ?? (IWin32Window)new HandleWindow(handle);
			}
		}

		private sealed class HandleWindow : IWin32Window
		{
			public HandleWindow(IntPtr handle)
			{
				Handle = handle;
			}

			public IntPtr Handle { get; }
		}

		public CultureInfo LocaleInfo => CultureInfo.CurrentUICulture;
	}

	/// <summary>
	/// The add-in inside the host: sets up the shell's services, registers the host's implementations and the
	/// editors' modules, starts the Object Explorer menus, and answers the host's commands.
	/// </summary>
	public class IntegrationModule : IIntegrationModule
	{
		private static readonly Log log = IntegrationUtil.CreateLog();
		private readonly CommandService commandService = new CommandService();

		public IntegrationModule(DTE2 dte)
		{
			ServiceManager.AddService<IFeatureService>(new SettingsFeatureService());
			ServiceManager.AddService<ICommandService>(commandService);
			ServiceManager.AddService<IMessageService>(new MessageService());
			ServiceRegistrar registrar = new ServiceRegistrar(dte);
			ServiceManager.AddService<IIntegratedServiceProvider>(registrar);
			// The shell takes its UI shell from the registrar, so the registrar must already be
			// set up.
			ServiceManager.AddService<IShell>(new AddInShell(new AddInInitParameters { DTE = dte }, registrar.GetService<SVsUIShell>() as IVsUIShell));
			IIocContainerBuilder builder = (IIocContainerBuilder)ServiceManager.Container;
			registrar.Register(builder);
			registrar.Register();
			// The integration's Properties window service is the shell's property browser.
			ServiceManager.RegisterService<IPropertyBrowserService>(() => ServiceManager.GetService<IVsPropertyBrowserService>());
			// Without the host's native SQL editor (feature AddinNativeEditor) the editors' code views are WinForms text editors.
			if (ServiceManager.TextEditors == null)
				ServiceManager.AddService<ITextEditorService>(new Devart.Shell.Controls.TextEditorService());
			((IIocContainerBuilder)ServiceManager.GetContainer(Constants.SqlProviderId)).RegisterSingletone<SqlConnectionStringComparer, IConnectionStringComparer>();
			// Only the modules whose features are available are registered.
			builder.RegisterModules(GetType().Assembly, ServiceManager.Features.IsAvailable);
			if (ServiceManager.Features.IsAvailable("AddinNativeDocuments"))
			{
				// The document service also serves as the window factory.
				ServiceManager.RegisterService<IDocumentWindowFactory>(() => ServiceManager.Documents);
				foreach (Type type in ReflectionUtils.GetLoadableTypes(GetType().Assembly))
				{
					DocumentFactoryAttribute attribute = (DocumentFactoryAttribute)Attribute.GetCustomAttribute(type, typeof(DocumentFactoryAttribute));
					// Abstract types are skipped, and an attribute without a feature always
					// registers. Non-public constructors are allowed. A later type with the same
					// id replaces the earlier factory.
					if (attribute != null && !type.IsAbstract && (attribute.Feature == null || ServiceManager.Features.IsAvailable(attribute.Feature)))
						ServiceManager.Documents.RegisterDocumentFactory(attribute.Id, (IDocumentFactory)Activator.CreateInstance(type, true));
				}
			}
			(ServiceManager.CommandBars as Devart.DbForge.Utils.AddinPopupServiceBase)?.RegisterPopupProvider(typeof(Devart.DbForge.DbObjects.SqlServer.SqlTrigger), new TriggerCommandTarget());
			foreach (PackageCommands.Entry entry in PackageCommands.All)
			{
				// Each package command takes its caption from the entry and is bound to its id in
				// PackageCommands.CommandSet.
				ICommand command = ServiceManager.Commands.FindCommand(entry.Name, entry.Category);
				command.Text = entry.Text;
				AddCommand(new IdentifiedCommand(PackageCommands.CommandSet, entry.Id), command);
			}
			log.TraceInformation("Integration module created.");
		}

		/// <summary>
		/// Makes the host command <paramref name="id"/> run <paramref name="command"/>.
		/// </summary>
		public void AddCommand(IdentifiedCommand id, ICommand command)
		{
			commandService.AddHostCommand(id, command);
		}

		public void FinishStartup()
		{
			IObjectExplorerMenuHandler menus = ServiceManager.GetService<IObjectExplorerMenuHandler>();
			if (ServiceManager.Features.IsAvailable("DbObjectEditors"))
			{
				menus.AddMenuItem("Edit Table", null, NodeType.Table, (sender, e) => ObjectExplorerEditing.EditSelectedObject(DbObjectType.Table));
				menus.AddMenuItem("Edit View", null, NodeType.View, (sender, e) => ObjectExplorerEditing.EditSelectedObject(DbObjectType.View));
				menus.AddMenuItem("Edit Database", null, NodeType.Database, (sender, e) => ObjectExplorerEditing.EditSelectedObject(DbObjectType.Database));
				menus.AddMenuItem("Edit Trigger", null, NodeType.Trigger, (sender, e) => ObjectExplorerEditing.EditSelectedObject("Trigger"));
				foreach (NodeType nodeType in new[] { NodeType.Database, NodeType.DbTablesFolder, NodeType.DbViewsFolder })
					menus.AddMenuItem("New Object...", null, nodeType, (sender, e) => ObjectExplorerEditing.NewObject());
				menus.AddMenuItem("Duplicate Table...", null, NodeType.Table, (sender, e) => ObjectExplorerEditing.DuplicateSelectedObject(DbObjectType.Table));
				menus.AddMenuItem("Rename...", null, NodeType.Table, (sender, e) => ObjectExplorerEditing.RenameSelectedObject(DbObjectType.Table));
				menus.AddMenuItem("Rename...", null, NodeType.View, (sender, e) => ObjectExplorerEditing.RenameSelectedObject(DbObjectType.View));
				menus.AddMenuItem("Edit Column...", null, NodeType.Column, (sender, e) => ObjectExplorerEditing.EditSelectedPart());
				menus.AddMenuItem("New Column...", null, NodeType.DbColumnsFolder, (sender, e) => ObjectExplorerEditing.EditSelectedPart());
				menus.AddMenuItem("Edit Foreign Key...", null, NodeType.ForeignKey, (sender, e) => ObjectExplorerEditing.EditSelectedPart());
			}
			// Started only after every item is added.
			menus.Start();
			// The other Object Explorer parts join the tree before the user connects: node dragging, node extensions.
			ServiceManager.GetService<IObjectExplorerDragDropHandler>();
			ServiceManager.GetService<IObjectExplorerNodeExtensionManager>();
			log.TraceInformation("Startup finished.");
		}

		/// <summary>
		/// Unloads the services while the host's windows are still shown, so that each can keep its state; the open
		/// documents are closed first, while their pages can still reach the services.
		/// </summary>
		public void BeginClose()
		{
			// A copy, because closing a window removes its document from the list being walked.
			foreach (IDocument document in new List<IDocument>(ServiceManager.Documents.Documents))
				ServiceManager.Documents.CloseDocument(document, SaveOptions.NoSave);
			// Reset only after the documents are closed.
			ServiceManager.Reset();
		}

		/// <summary>
		/// Asks whether to save each modified document, as a document asks when it is reloaded: Yes saves it, No leaves it
		/// unsaved; Cancel, or a save that the server refuses (its error shown), keeps the host open.
		/// </summary>
		public void QueryClose(out bool canClose)
		{
			canClose = true;
			foreach (IDocument document in new List<IDocument>(ServiceManager.Documents.Documents))
			{
				if ((document as ISavable)?.Modified != true)
					continue;
				// The answer is a button index: 0 Yes, 1 No, 2 Cancel.
				int result = ServiceManager.Messages.ShowMessage(null, string.Format(SR.ObjectModification, (document as Devart.Shell.Common.Document.Document)?.Name ?? document.Moniker), ServiceManager.Messages.DefaultCaption,
					new[] { GlossaryRes.YesButton, GlossaryRes.NoButton, GlossaryRes.CancelButton }, 0, 2, MessageIcon.Question);
				try
				{
					if (result == 0)
						ServiceManager.Documents.SaveDocument(document, SaveOptions.AutoSave);
				}
				catch (Exception exception)
				{
					// A failed save is shown and the loop goes on; the document then still counts
					// as modified.
					ServiceManager.HandleException(this, exception);
				}
				// No lets the host close. Yes lets it close only if the save cleared Modified. For
				// example, Yes with a refused save, or Cancel, gives false and stops asking.
				canClose = result == 1 || result == 0 && !((ISavable)document).Modified;
				if (!canClose)
					break;
			}
		}

		public void Close()
		{
			// Reset runs again here even after BeginClose.
			ServiceManager.Reset();
			log.TraceInformation("Integration module closed.");
		}

		public bool IsSupportedCommand(IVsCommand command)
		{
			return command is IdentifiedCommand && commandService.FindHostCommand((IdentifiedCommand)command) != null;
		}

		public void UpdateCommand(IVsCommand command, ref IntegrationCommandStatus status, ref string text)
		{
			// Assumes IsSupportedCommand accepted the command, so the cast and the lookup succeed.
			ICommand target = commandService.FindHostCommand((IdentifiedCommand)command);
			status = IntegrationCommandStatus.Supported;
			// The host always hears Supported. If the shell does not answer, only the text is
			// passed on, with neither the Enabled nor the Invisible flag.
			bool answered = ServiceManager.Commands.UpdateCommand(target, null) == CommandStatus.Supported;
			text = target.Text;
			if (!answered)
				return;
			if (target.Enabled)
				status |= IntegrationCommandStatus.Enabled;
			if (!target.Visible)
				status |= IntegrationCommandStatus.Invisible;
		}

		public void InvokeCommand(IVsCommand command)
		{
			ServiceManager.Commands.InvokeCommand(commandService.FindHostCommand((IdentifiedCommand)command), null);
		}
	}
}
