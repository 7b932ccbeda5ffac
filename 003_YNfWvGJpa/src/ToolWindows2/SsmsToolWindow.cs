/*
 * Wraps a created tool window frame and the view object it hosts. Activate shows the frame, and
 * GetView returns the view as IAddinView, which throws InvalidCastException if the view does not
 * implement it.
 */
using System.Windows.Forms;
using Devart.DbForge.Integration.Interfaces;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.CompilerServices;

namespace ToolWindows2
{
	internal class SsmsToolWindow : ISsmsToolWindow
	{
		private IVsWindowFrame frame;
		private object view;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SsmsToolWindow(IVsWindowFrame frame, object view)
		{
			this.frame = frame;
			this.view = view;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Activate()
		{
			frame.Show();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IAddinView GetView()
		{
			return (IAddinView)view;
		}
	}
}
