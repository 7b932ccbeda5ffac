using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// The kind of control a command shows on a command bar.
	/// </summary>
	public enum CommandBarControlType
	{
		Button,
		ComboBox,
		Menu
	}

	/// <summary>
	/// A toolbar or popup menu of the shell.
	/// </summary>
	public interface ICommandBar
	{
		/// <summary>Shows the bar as a popup menu at a screen point.</summary>
		void ShowPopup(Point position, Control owner);
	}

	/// <summary>
	/// A window whose selection the property browser shows.
	/// </summary>
	public interface ISelectedObjectsContainer
	{
		object SelectedObject { get; set; }
	}
}
