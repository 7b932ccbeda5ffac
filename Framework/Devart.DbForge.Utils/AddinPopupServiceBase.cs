using System.Drawing;
using Devart.DbForge.Interfaces;
using Devart.Shell;

namespace Devart.DbForge.Utils
{
	/// <summary>
	/// Popups of the add-in inside the host, whose menus come from the package's command table.
	/// </summary>
	public abstract class AddinPopupServiceBase : IPopupService
	{
		public virtual void ShowPopup(string barName, Point location, ICommandTarget commandTarget)
		{
		}
	}
}
