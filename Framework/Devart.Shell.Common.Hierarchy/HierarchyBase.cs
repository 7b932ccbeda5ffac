namespace Devart.Shell.Common.Hierarchy
{
	/// <summary>
	/// A tree of nodes shown by a hierarchy window (the Database Explorer); documents remember the hierarchy they were opened from.
	/// </summary>
	public abstract class HierarchyBase : IHierarchy
	{
		public bool IsRefreshing { get; protected set; }

		public abstract void DeleteObject(Devart.DbForge.IDbObject dbObject, bool notify);
	}
}
