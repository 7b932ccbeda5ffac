using System;
using System.Collections.Generic;
using Devart.DbForge.Integration;
using Devart.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace App.Layout
{
	/// <summary>
	/// The other half of the layout service: remembers the shown tool windows when the shell closes, and restores them when it
	/// starts; a window created later is restored when the host tells that its frame was created.
	/// </summary>
	internal sealed partial class LayoutWindowService : IVsWindowFrameEvents
	{
		private readonly List<Guid> visibleWindows = new List<Guid>();
		private IVsUIShell7 uiShell;
		private uint frameEventsCookie;

		public override void Load()
		{
			// The layout is restored before frame events are advised; windows whose frames are
			// created later are restored from OnFrameCreated.
			RestoreLayout();
			uiShell = (IVsUIShell7)ServiceManager.GetService<IIntegratedServiceProvider>().GetService<SVsUIShell>();
			frameEventsCookie = uiShell.AdviseWindowFrameEvents(this);
		}

		public override void Unload()
		{
			// Frame events stop before the windows are recorded and saved, so frames going away at
			// shutdown trigger no restore.
			uiShell.UnadviseWindowFrameEvents(frameEventsCookie);
			RememberVisibleWindows();
			SaveLayout();
		}

		void IVsWindowFrameEvents.OnFrameCreated(IVsWindowFrame frame)
		{
			Guid created;
			// The persistence slot is matched against the saved window ids, and only the matching
			// saved entry is restored.
			frame.GetGuidProperty((int)__VSFPROPID.VSFPROPID_GuidPersistenceSlot, out created);
			ProcessRegistryKeys(GetKey(), (windowId, key) =>
			{
				if (windowId == created)
					RestoreWindow(windowId, key);
			});
		}

		/// <summary>
		/// The empty handlers are needed only to complete IVsWindowFrameEvents.
		/// </summary>
		void IVsWindowFrameEvents.OnFrameDestroyed(IVsWindowFrame frame)
		{
		}

		void IVsWindowFrameEvents.OnFrameIsVisibleChanged(IVsWindowFrame frame, bool newIsVisible)
		{
		}

		void IVsWindowFrameEvents.OnFrameIsOnScreenChanged(IVsWindowFrame frame, bool newIsOnScreen)
		{
		}

		void IVsWindowFrameEvents.OnActiveFrameChanged(IVsWindowFrame oldFrame, IVsWindowFrame newFrame)
		{
		}
	}
}
