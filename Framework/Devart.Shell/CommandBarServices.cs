using System;
using System.Collections;
using System.Drawing;
using Devart.DbForge.Interfaces;

namespace Devart.Shell
{
	/// <summary>
	/// The host's toolbars and their controls.
	/// </summary>
	public interface ICommandBarService : ICollection
	{
		ICommandBar this[string name] { get; }

		ICommandBar this[int index] { get; }

		void AddCommandBar(CommandBarType type, string cmdBarName, string barNameKey, string barCaption, int position, bool isVisible, string barTooltip, string iconResource, Guid iconAssembly);

		void AddBarControl(CommandBarControlType type, string toolbarName, string cmdBarName, string id, int position, CommandBarItemFlags flags);

		void AddBarControl(CommandBarControlType type, string toolbarName, string cmdBarName, string id, int position, string tipText);

		void AddBarComboBox(CommandBarControlType type, string toolbarName, string cmdBarName, string id, int position, int width, bool canResize);

		void UpdateControls();
	}

	/// <summary>
	/// Shows the host's popup menus.
	/// </summary>
	public interface IPopupService
	{
		void ShowPopup(string barName, Point location, ICommandTarget commandTarget);

		/// <summary>
		/// The command target that answers the commands of the popup menus of objects of <paramref name="objectType"/>.
		/// </summary>
		object GetPopupProvider(Type objectType);
	}
}
