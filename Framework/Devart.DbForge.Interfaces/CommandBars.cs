using System;
using System.Collections;

namespace Devart.DbForge.Interfaces
{
	public enum CommandBarType
	{
		Toolbar,
		Popup
	}

	public enum CommandBarControlType
	{
		Button,
		ComboBox
	}

	[Flags]
	public enum CommandBarItemFlags
	{
		None = 0,
		BeginGroup = 1
	}

	public interface ICommandBar
	{
	}

	public interface IPopupProvider
	{
	}
}
