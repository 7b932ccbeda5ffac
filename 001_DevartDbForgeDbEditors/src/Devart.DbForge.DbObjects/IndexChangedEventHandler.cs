namespace Devart.DbForge.DbObjects
{
   /// <summary>
   /// Specifies the event raised when an index (a column) is changed in the DbObject.
   /// </summary>
   public delegate void IndexChangedEventHandler(IDbObject indexOrConstraint, bool actionRequeried);
}
