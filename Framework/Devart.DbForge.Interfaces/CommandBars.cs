/*
 * Command bar kinds, an item flag that starts a group, and a popup-provider interface.
 */
using System;
using System.Collections;

namespace Devart.DbForge.Interfaces
{
	public enum CommandBarType
	{
		Toolbar,
		Popup
	}

	[Flags]
	public enum CommandBarItemFlags
	{
		None = 0,
		BeginGroup = 1
	}

	public interface IPopupProvider
	{
	}
}
