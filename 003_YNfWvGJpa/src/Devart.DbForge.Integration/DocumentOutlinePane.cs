/*
 * Tool window pane type identified only by its Guid. VsToolWindowPaneBase.Initialize reads
 * GetType().GUID to find the matching tool window and its hosted control.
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
	[Guid("6DB2D02E-8431-4215-9783-8DF13B86303D")]
	public class DocumentOutlinePane : VsToolWindowPaneBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DocumentOutlinePane()
		{
		}
	}
}
