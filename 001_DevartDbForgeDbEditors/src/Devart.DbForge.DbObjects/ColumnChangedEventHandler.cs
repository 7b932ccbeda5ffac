namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// Specifies the event raised when a column is changed in the DbObject.
	/// </summary>
	public delegate void ColumnChangedEventHandler(DbColumn column);
}
