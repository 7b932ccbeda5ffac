/*
 * Pane type whose Guid, read through GetType().GUID in VsToolWindowPaneBase.Initialize, selects
 * the tool window and control it displays.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;

namespace Devart.DbForge.Integration
{
	[Guid("4307087B-0DE9-4AC0-8497-06A6A6D34BBE")]
	public class DocumentSessionPane : VsToolWindowPaneBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DocumentSessionPane()
		{
		}
	}
}
