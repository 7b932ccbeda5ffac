using Devart.Shell.Controls;

namespace ForeignKeyEditors2
{
	/// <summary>
	/// Image ids of the foreign key view's buttons.
	/// </summary>
	internal static class Resource
	{
		public const int ReferenceTableRefresh = DevartEmbeddedImages.Refresh16;
	}
}
