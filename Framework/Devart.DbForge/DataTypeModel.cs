namespace Devart.DbForge
{
	/// <summary>
	/// A data type as a script names it.
	/// </summary>
	public interface IDataTypeModel
	{
		string Name { get; }

		int? Length { get; }

		int? Precision { get; }

		int? Scale { get; }
	}
}
