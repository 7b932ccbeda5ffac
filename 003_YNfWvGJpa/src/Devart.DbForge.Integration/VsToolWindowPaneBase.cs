/*
 * Base for tool window panes whose content comes from a Devart.Shell tool window found by the pane
 * type's Guid. Initialize looks that window up, Window hands its hosted control to the shell, and
 * OnToolWindowCreated copies the caption and passes the frame through. Keyboard messages are
 * filtered, and OLE command status and execution are forwarded to the hosted control through the
 * shell's command service.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.ComponentModelHost;
using System.Runtime.InteropServices;
using Devart.Shell;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell.Common;

namespace Devart.DbForge.Integration
{
	public class VsToolWindowPaneBase : ToolWindowPane, IOleCommandTarget
	{
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern ushort GetKeyState(int virtKey);

		protected Devart.Shell.IToolWindow toolWindow;

		/// <summary>
		/// True by default, which makes PreProcessMessage swallow message 123.
		/// </summary>
		protected bool blockContextMenu = true;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public VsToolWindowPaneBase() : base(null)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Initialize()
		{
			// Done before base initialization. A null result leaves toolWindow null, and Window
			// then supplies an empty control.
			toolWindow = Devart.Shell.ServiceManager.Windows.FindToolWindow(GetType().GUID);
			base.Initialize();
		}

		public override IWin32Window Window
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Errors from HostedControl are swallowed. With no window, a null control or an
				// exception, a new empty Control is returned, so the getter never yields null.
				if (toolWindow != null)
				{
					try
					{
						Control hostedControl = toolWindow.HostedControl;
						if (hostedControl != null)
						{
							return hostedControl;
						}
					}
					catch
					{
					}
				}
				return new Control();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnToolWindowCreated()
		{
			base.OnToolWindowCreated();
			if (toolWindow != null)
			{
				base.Caption = toolWindow.Caption;
				// The current selection is saved, the frame goes through the container's setter,
				// and the saved value is restored, so the setter sees the frame once and the
				// selection ends unchanged.
				object selectedObject = ((ISelectedObjectsContainer)toolWindow).SelectedObject;
				((ISelectedObjectsContainer)toolWindow).SelectedObject = base.Frame;
				((ISelectedObjectsContainer)toolWindow).SelectedObject = selectedObject;
				selectedObject = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool PreProcessMessage(ref Message m)
		{
			// Message 123 is reported as handled while blockContextMenu is true, so it goes no
			// further.
			if (m.Msg == 123 && blockContextMenu)
			{
				return true;
			}
			// For message 256 with wParam 9 while any of virtual keys 17, 162 or 163 is down
			// (GetKeyState's high bit, 32768), false is returned before base preprocessing sees
			// it.
			if (m.Msg == 256 && (int)m.WParam == 9 && ((GetKeyState(17) & 32768) != 0 || (GetKeyState(162) & 32768) != 0 || (GetKeyState(163) & 32768) != 0))
			{
				return false;
			}
			if (base.PreProcessMessage(ref m))
			{
				return true;
			}
			// When the base declines, only message 256 with wParam 27 is offered to an existing
			// hosted control. Every other message returns false.
			return m.Msg == 256 && (int)m.WParam == 27 && toolWindow != null && toolWindow.HostedControl != null && toolWindow.HostedControl.PreProcessMessage(ref m);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			// Defaults to OLECMDERR_E_UNKNOWNGROUP. The command service is asked only when it is
			// an IVsCommandService and the hosted control has been created and implements
			// ICommandTarget; no second target is passed.
			int result = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
			IVsCommandService vsCommandService = Devart.Shell.ServiceManager.Commands as IVsCommandService;
			if (vsCommandService != null)
			{
				ICommandTarget commandTarget = null;
				if (toolWindow.IsControlCreated)
				{
					commandTarget = (toolWindow.HostedControl as ICommandTarget);
				}
				if (commandTarget != null)
				{
					ICommandTarget secondTarget = null;
					result = vsCommandService.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText, commandTarget, secondTarget);
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			// Uses the same conditions as QueryStatus to decide whether the command service runs
			// the command against the hosted control; otherwise the unknown-group code is
			// returned.
			int result = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
			IVsCommandService vsCommandService = Devart.Shell.ServiceManager.Commands as IVsCommandService;
			if (vsCommandService != null)
			{
				ICommandTarget commandTarget = null;
				if (toolWindow.IsControlCreated)
				{
					commandTarget = (toolWindow.HostedControl as ICommandTarget);
				}
				if (commandTarget != null)
				{
					ICommandTarget secondTarget = null;
					result = vsCommandService.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut, commandTarget, secondTarget);
				}
			}
			return result;
		}
	}
}
