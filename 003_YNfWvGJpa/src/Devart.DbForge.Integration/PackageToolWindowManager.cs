/*
 * Opens one document-style tool window through the shell's UI service and wraps it for callers.
 * Initialize must run first because it fetches the IVsUIShell that Create uses. Create builds the
 * view object, asks the shell for a frame hosting it, sets the tab image and MDI-child mode, and
 * caches the resulting wrapper.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ToolWindows2;

using Devart.DbForge.Integration.Interfaces;

namespace Devart.DbForge.Integration
{
	public class PackageToolWindowManager : IToolWindowManager
	{
		private EnvDTE80.DTE2 dte;
		private ISsmsToolWindow toolWindow;
		private IVsUIShell uiShell;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Initialize(EnvDTE.AddIn addin, EnvDTE80.DTE2 dte)
		{
			this.dte = dte;
			// The UI shell comes from the integrated service provider, not from the dte argument,
			// which is only stored.
			uiShell = (IVsUIShell)Devart.Shell.ServiceManager.GetService<IIntegratedServiceProvider>().GetService<SVsUIShell>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ISsmsToolWindow Create(System.Type type, string guid, string title, Bitmap image)
		{
			// Only one window is ever made: after the first success, any call returns the cached
			// wrapper, whatever its arguments are.
			if (toolWindow != null)
				return toolWindow;
			Guid toolWindowGuid;
			Guid emptyGuid = Guid.Empty;
			int[] position = new int[1];
			IVsWindowFrame frame = null;
			toolWindowGuid = new Guid(guid);
			object view = CreateView(type, guid);
			try
			{
				// The Guid parsed from the guid string identifies the new tool window, and
				// ThrowOnFailure turns a failing HRESULT into an exception.
				Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(uiShell.CreateToolWindow((uint)__VSCREATETOOLWIN.CTW_fInitNew, 0u, view, ref emptyGuid, ref toolWindowGuid, ref emptyGuid, null, title, position, out frame));
				if (image != null)
				{
					// The tab picture is set only when an image is supplied; GetHbitmap hands the
					// shell a GDI bitmap handle.
					Microsoft.VisualStudio.Shell.VsShellUtilities.GetWindowObject(frame).SetTabPicture(image.GetHbitmap());
				}
				frame.SetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, VSFRAMEMODE.VSFM_MdiChild);
				frame.SetProperty((int)__VSFPROPID.VSFPROPID_WindowState, VSWINDOWSTATE.VSWS_Normal);
			}
			catch
			{
				// An error is rethrown only when no frame was created. Once a frame exists, later
				// failures are dropped and the window is still wrapped and cached.
				if (frame == null)
					throw;
			}
			return toolWindow = new SsmsToolWindow(frame, view);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object CreateView(System.Type viewType, string guid)
		{
			return Activator.CreateInstance(viewType);
		}
	}
}
