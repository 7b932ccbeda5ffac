/*
 * Wraps a host tool window known by its GUID and caches the frame the UI shell finds for it.
 * Reading the caption or visibility, hiding and closing only look for an existing window, while
 * setting the caption, showing or activating force it to be created.
 */
using System;
using System.Windows.Forms;
using Devart.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Devart.DbForge.Integration
{
	/// <summary>
	/// A tool window of the host, found by its id: shown, hidden and captioned through its window frame.
	/// </summary>
	public class VsToolWindow : IToolWindow
	{
		private readonly Guid id;
		private readonly IVsUIShell uiShell;
		private IVsWindowFrame frame;

		public VsToolWindow(Guid id, IVsUIShell uiShell)
		{
			this.id = id;
			this.uiShell = uiShell;
		}

		private IVsWindowFrame GetFrame(bool create)
		{
			// A failed lookup leaves the field null, so a later call can try again, for example
			// with create true.
			if (frame == null)
			{
				// A local copy, because a readonly field can't be passed by ref.
				Guid windowId = id;
				uiShell.FindToolWindow(create ? (uint)__VSFINDTOOLWIN.FTW_fForceCreate : (uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref windowId, out frame);
			}
			return frame;
		}

		public Control HostedControl { get; set; }

		public bool IsControlCreated => HostedControl != null && HostedControl.IsHandleCreated;

		public string Caption
		{
			get
			{
				object caption = null;
				GetFrame(false)?.GetProperty((int)__VSFPROPID.VSFPROPID_Caption, out caption);
				return caption as string;
			}
			set { GetFrame(true)?.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, value); }
		}

		public bool Visible
		{
			// IsVisible returns an HRESULT, and 0 means visible; with no frame the window reads as
			// hidden.
			get { return GetFrame(false)?.IsVisible() == 0; }
			set
			{
				IVsWindowFrame windowFrame = GetFrame(value);
				if (windowFrame != null)
				{
					if (value)
						windowFrame.Show();
					else
						windowFrame.Hide();
				}
			}
		}

		public IHelpContext HelpContext { get; set; }

		public void Activate()
		{
			GetFrame(true)?.Show();
		}

		public void ShowNoActivate()
		{
			GetFrame(true)?.ShowNoActivate();
		}

		public bool Close()
		{
			// True only when a frame exists and closes without saving.
			return GetFrame(false)?.CloseFrame((uint)__FRAMECLOSE.FRAMECLOSE_NoSave) == 0;
		}
	}
}
