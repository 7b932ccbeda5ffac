using System;
using System.Collections.Generic;

namespace App.Layout
{
	/// <summary>
	/// The other half of the layout service: remembers the shown tool windows when the shell closes, and restores them when it starts.
	/// </summary>
	internal sealed partial class LayoutWindowService
	{
		private readonly List<Guid> n4EjuMmlbR = new List<Guid>();

		public override void Load()
		{
			RestoreLayout();
		}

		public override void Unload()
		{
			RememberVisibleWindows();
			SaveLayout();
		}
	}
}
