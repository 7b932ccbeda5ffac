namespace Devart.Shell.Plugins
{
	/// <summary>
	/// Ids of the images of the editors' buttons.
	/// </summary>
	public static class Resource
	{
		/// <summary>
		/// A const, so other assemblies compile this number into their own code and keep the old
		/// value until they are rebuilt.
		/// </summary>
		public const int ReferenceTableRefresh = 2702;
	}
}
