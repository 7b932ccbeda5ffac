/*
 * Declares the edits a view model can apply directly to database object structures. These cover
 * adding, changing, removing and swapping columns in indexes and constraints, removing a column
 * from a table, renaming an object and refreshing a column's index or constraint flags.
 */
using Devart.DbForge.DbObjectModels;
using Devart.DbForge;

namespace Devart.DbForge.DbObjects
{
	//this interface should be implemented by DbObjectViewModel descendants to provide ability working with IDbObejct directly
	public interface IDbObjectViewModelHelper
	{
		/// <summary>
		/// Only adding to an index takes a sort order; AddColumnToConstraint has no such parameter.
		/// </summary>
		void AddColumnToIndex(IDbColumn column, IDbIndex index, DbIndex.SortOrderType sortOrder);
		void AddColumnToConstraint(IDbColumn column, IDbConstraint constraint);
		void ChangeColumnInIndex(IDbColumn column, IDbColumn newColumn, IDbIndex index);
		void ChangeColumnInConstraint(IDbColumn column, IDbColumn newColumn, IDbConstraint constraint);
		void RemoveColumnFromTable(IDbColumn column, IDbTable table);
		void RemoveColumnFromConstraint(IDbColumn column, IDbConstraint constraint);
		void RemoveColumnFromIndex(IDbColumn column, IDbIndex index);
		void SwapColumnsInIndex(IDbColumn sorce, IDbColumn target, IDbIndex index);
		void SwapColumnsInConstraint(IDbColumn source, IDbColumn target, IDbConstraint constraint);
		void SetObjectName(IDbObject dbObject, string name);
		void UpdateIndexOrConstraintColumnFlags(IDbColumn column);
	}
}
