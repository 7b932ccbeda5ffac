/*
 * Registers the implementations this integration supplies for the shell's service interfaces.
 * Register() binds each interface to its concrete type through the base provider, and the document
 * and text-editor bindings are added only when their named features report as available.
 * Register(IIocContainerBuilder) adds two further bindings to the shared ServiceManager.Container
 * rather than to the builder argument it receives.
 */
using System.Runtime.CompilerServices;
using EnvDTE;
using EnvDTE80;
using Devart.DbForge;
using Devart.DbForge.Integration;
using Devart.Shell;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell.Common;

namespace App.Integration
{
    /// <summary>
    /// Acts both as the integrated service provider built from the automation object and as an IoC
    /// module that adds container registrations.
    /// </summary>
    internal class ServiceRegistrar : IntegratedServiceProvider, IIocModuleRegistration
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceRegistrar(DTE2 dte) : base(dte, null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Register()
        {
            // The feature checks gate only these two bindings, so with neither feature available
            // none of these two services is registered here while every later binding still is.
            if (ServiceManager.Features.IsAvailable("AddinNativeDocuments"))
            {
                base.RegisterService<IDocumentService, Dev10DocumentService>();
            }
            if (ServiceManager.Features.IsAvailable("AddinNativeEditor"))
            {
                base.RegisterService<ITextEditorService, EditorServices.SqlTextEditorService>();
            }
            // The remaining bindings are unconditional and made in a fixed sequence on every call.
            base.RegisterService<IWindowService, App.Layout.LayoutWindowService>();
            base.RegisterService<IErrorListService, App.ErrorListServices.ErrorListService>();
            base.RegisterService<ICommandBarService, CommandBarAddin.CommandBarPopupService>();
            base.RegisterService<IEditorAdapterService, EditorAdapters.EditorAdapterService>();
            base.RegisterService<IWindowFrameFactory, WindowFrameFactory>();
            base.RegisterService<IObjectExplorerDragDropHandler, ObjectExplorerDragDrop.ObjectExplorerDragDropHandler>();
            base.RegisterService<IObjectExplorerMenuHandler, MenuHandling.ObjectExplorerMenuHandler>();
            base.RegisterService<IObjectExplorerNodeExtensionManager, ObjectExplorerExtensions.ObjectExplorerExtensionManager>();
            base.RegisterService<IUrnStringBuilder, UrnBuilders.UrnStringBuilder>();
            base.RegisterService<INodeExtensionProvider, NodeExtensionProviders.NodeExtensionProvider>();
            base.RegisterService<IToolWindowManager, PackageToolWindowManager>();
            base.RegisterService<IVsPropertyBrowserService, VsPropertyBrowserService>();
            base.RegisterService<IOpenDocumentProvider, App.DocumentProviders.SqlDocumentProvider>();
            base.RegisterService<IVisualDataSource, VisualStudioBinding.VisualStudioDataSource>();
            base.RegisterService<ISSMSSettingsProtector, SqlStudioSettings.SettingsProtector>();
        }

        /// <summary>
        /// The builder parameter is not used; both registrations go to ServiceManager.Container
        /// cast to IIocContainerBuilder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Register(IIocContainerBuilder builder)
        {
            ((IIocContainerBuilder)ServiceManager.Container).RegisterSingletone<ObjectExplorerIntegration.ObjectExplorerAdapter, IExplorerService>();
            ((IIocContainerBuilder)ServiceManager.Container).Register<TextHighlighting.TextViewHighlighter, INativeTextHighlighter>();
        }
    }
}
