namespace Devart.Common.ObjectEditorFramework
{
	/// <summary>
	/// Ids of the property grid's category images.
	/// </summary>
	public enum Icons
	{
		Calculator16x16 = 2601,
		DataType16,
		FilterXpCommon,
		Miscellaneous16
	}
}
