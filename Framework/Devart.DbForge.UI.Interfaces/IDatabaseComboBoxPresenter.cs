namespace Devart.DbForge.UI.Interfaces
{
	/// <summary>
	/// How a database (or schema) combo box shows its items: text and image of each.
	/// </summary>
	public interface IDatabaseComboBoxPresenter
	{
		string GetDisplayText(object item);

		int GetImageIndex(object item);
	}

	/// <summary>
	/// Shows an item by its name, with the database image.
	/// </summary>
	public class DatabaseComboBoxPresenter : IDatabaseComboBoxPresenter
	{
		public string GetDisplayText(object item)
		{
			return item == null ? string.Empty : item.ToString();
		}

		public int GetImageIndex(object item)
		{
			return Devart.Shell.ServiceManager.Images.GetImageIndex(1006);
		}
	}
}
