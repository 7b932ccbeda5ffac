namespace Devart.DbForge.UI
{
	/// <summary>
	/// Ids of the designer's images in the shell's image list.
	/// </summary>
	public static class DesignImages
	{
		public const int columnstore_index = 2501;
		public const int hash_index = 2502;
		public const int spatial_index = 2503;
		public const int unique_index_16X16_gif = 2504;
		public const int xml_index = 2505;
	}

	/// <summary>
	/// Ids of the object editor's toolbar images.
	/// </summary>
	public static class DbObjectEditorImages
	{
		public const int biAddIndex = 2510;
	}
}
