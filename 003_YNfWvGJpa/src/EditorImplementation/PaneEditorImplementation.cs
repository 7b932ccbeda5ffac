/*
 * Puts a Visual Studio code window into the host control. The code window is treated as a UI
 * element pane and given the service provider as its site. It is then asked to create its WPF
 * element, which becomes the child of the ElementHost.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using Devart.DbForge.Interfaces;
using Devart.DbForge.Integration;
using Devart.DbForge.Utils;

using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace EditorImplementation
{
    class PaneEditorImplementation : CoreEditorImplementation
    {
        public PaneEditorImplementation(System.Windows.Forms.Control hostControl, global::EnvDTE80.DTE2 dteInstance, Guid packageId) : base(hostControl, dteInstance, packageId) { }

        protected override void AssignEditorParent(IVsCodeWindow codeWin)
        {
            // The code window must implement IVsUIElementPane; otherwise the as cast yields null
            // and the next call throws NullReferenceException.
            IVsUIElementPane pane = codeWin as IVsUIElementPane;
            // The site is set before the element is created so the pane has a service provider to
            // draw on; ThrowOnFailure turns a failing HRESULT into an exception.
            ErrorHandler.ThrowOnFailure(pane.SetUIElementSite(serviceProvider));
            object paneElement;
            ErrorHandler.ThrowOnFailure(pane.CreateUIElementPane(out paneElement));

            // The direct cast throws InvalidCastException if the pane returns anything other than
            // a WPF FrameworkElement.
            var wpfControl = (System.Windows.FrameworkElement)paneElement;
            
            ((ElementHost)hostControl).Child = wpfControl;
        }
    }
}
