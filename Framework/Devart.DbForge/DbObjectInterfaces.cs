using System;
using System.Collections;
using System.Collections.Generic;
using Devart.DbForge.DbObjects;

namespace Devart.DbForge
{
	/// <summary>
	/// A database object: its names, its owner, its state against the server, and its scripts.
	/// </summary>
	public interface IDbObject
	{
		string Name { get; set; }

		/// <summary>
		/// The database of the object (the server's for a database).
		/// </summary>
		string Owner { get; set; }

		string SchemaName { get; set; }

		string FullName { get; }

		string ObjectType { get; }

		IDbObject OwnerObject { get; }

		object ObjectId { get; }

		bool IsNotCreated { get; set; }

		bool IsSystem { get; }

		DbObjectState ObjectState { get; set; }

		IDataConnectionSupport ConnectionSupport { get; }

		ServerInformation ServerInformation { get; }

		SchemaType SchemaType { get; }

		bool CanRename { get; }

		bool SupportsRefactoring { get; }

		bool Describe(bool force, object options = null);

		bool Describe(ICollection<string> groups, bool force, object options = null);

		bool PartialDescribe(bool force, string[] groups);

		void DescribeAs(IDbObject target, object options);

		bool IsGroupDescribed(string group);

		void SetGroupDescribed(string group, bool described);

		DbObjectState GetObjectState();

		void CheckObjectValid();

		/// <summary>
		/// Makes a copy of the object (its children too) owned by <paramref name="owner"/>.
		/// </summary>
		IDbObject CloneTo(IDbObject owner);

		IDbObject Duplicate(string database, string name);

		string GetDdlText(object options = null);

		/// <summary>
		/// Gets the script that turns <paramref name="target"/> into this object (its CREATE script when there is none).
		/// </summary>
		string GetAlterText(IDbObject target, object options = null);

		string GetNameWithSchema();

		/// <summary>
		/// The database the object is in.
		/// </summary>
		DbDatabase Database { get; }

		void Rename(string newName);
	}

	/// <summary>
	/// A list of objects of one kind owned by an object.
	/// </summary>
	public interface IDbObjectCollection : IList
	{
		DbObject Owner { get; }

		bool Filled { get; }

		bool CaseSensitive { get; }

		int IndexOf(string name);

		IDbObject AddNew(IDbObject item);

		void CreateChildren(object filter, object context, bool force, SchemaType schemaType, object options);
	}

	/// <summary>
	/// A column of a table or view.
	/// </summary>
	public interface IDbColumn : IDbObject
	{
		DbColumnType DataType { get; set; }

		bool Nullable { get; set; }

		bool IsPrimary { get; }

		bool IsUnique { get; }

		bool IsComputed { get; set; }

		bool IsPersisted { get; set; }

		string ComputeExpression { get; set; }

		string DefaultValue { get; set; }

		string Comment { get; set; }

		string OldName { get; set; }
	}

	/// <summary>
	/// An object with columns (a table or a view).
	/// </summary>
	public interface IDbColumnsContainer
	{
		DbColumnCollection Columns { get; }
	}

	/// <summary>
	/// A view.
	/// </summary>
	public interface IDbView : IDbObject, IDbColumnsContainer
	{
	}

	/// <summary>
	/// A stored procedure.
	/// </summary>
	public interface IDbProcedure : IDbObject
	{
	}

	/// <summary>
	/// An object owned by a database principal.
	/// </summary>
	public interface IAuthorizable
	{
		string PrincipalName { get; set; }
	}

	/// <summary>
	/// A table with its columns, indexes, constraints and triggers.
	/// </summary>
	public interface IDbTable : IDbObject, IDbColumnsContainer
	{
		DbObjectCollection<DbIndex> Indexes { get; }

		DbObjectCollection<IDbConstraint> Constraints { get; }

		DbObjectCollection Triggers { get; }

		DbUniqueKey PrimaryKey { get; set; }

		string Comment { get; set; }

		IDbColumn CreateColumn();

		IDbConstraint CreateConstraint(string type);

		IDbIndex CreateIndex(string type);

		void DeleteConstraint(IDbConstraint constraint);

		void DeletePrimaryKey();
	}

	/// <summary>
	/// An index: columns with their sort orders.
	/// </summary>
	public interface IDbIndex : IDbObject
	{
		DbColumnCollection Columns { get; }

		bool Unique { get; set; }

		string OldName { get; set; }

		DbIndex.SortOrderType GetSortOrder(IDbColumn column);

		void ChangeSortOrder(IDbColumn column, DbIndex.SortOrderType sortOrder);

		void AddColumn(IDbColumn column, DbIndex.SortOrderType sortOrder = DbIndex.SortOrderType.Ascending);

		void RemoveColumn(IDbColumn column);
	}

	/// <summary>
	/// A constraint of a table on some of its columns.
	/// </summary>
	public interface IDbConstraint : IDbObject
	{
		/// <summary>
		/// Kind of the constraint: "Primary", "UniqueKey", "ForeignKey", "CheckConstraint", "DefaultConstraint".
		/// </summary>
		string Type { get; }

		DbColumnCollection Columns { get; }

		string OldName { get; set; }
	}

	/// <summary>
	/// A foreign key and the table and columns it refers to.
	/// </summary>
	public interface IDbForeignKey : IDbConstraint
	{
		string ReferencedTableDatabase { get; set; }

		string ReferencedTableSchema { get; set; }

		string ReferencedTableName { get; set; }

		List<string> ReferencedColumns { get; }

		string FullReferencedName { get; }

		string DeleteRule { get; set; }

		string UpdateRule { get; set; }
	}

	/// <summary>
	/// Objects a connection has read, by identifier, and the news of their changes.
	/// </summary>
	public interface IDbObjectManager
	{
		event EventHandler<DbObjectEventArgs> ObjectAdded;

		event EventHandler<DbObjectEventArgs> ObjectRemoved;

		event EventHandler<DbObjectEventArgs> ObjectModified;

		event EventHandler<DbObjectRenamedEventArgs> ObjectRenamed;

		string GetObjectId(Type type, string fullName, Type ownerType);

		IDbObject GetObject(string objectId);

		void AddObject(IDbObject dbObject, bool notify = true);

		void RemoveObject(IDbObject dbObject);

		void RenameObject(IDbObject dbObject, string newFullName, string oldFullName);

		void ModifyObject(IDbObject dbObject, bool notify = true);
	}

	/// <summary>
	/// Reads objects of a connection's server into the object model.
	/// </summary>
	public interface IDbObjectLoader
	{
		/// <summary>
		/// Fills <paramref name="dbObject"/> with the <paramref name="groups"/> (all when null) read from the server;
		/// false when the server has no such object.
		/// </summary>
		bool Load(DbObject dbObject, ICollection<string> groups);

		/// <summary>
		/// Fills a collection of <paramref name="owner"/> with its items read from the server.
		/// </summary>
		void LoadChildren(DbObject owner, DbObjectCollection collection);
	}

	/// <summary>
	/// Writes the scripts of objects in the server's dialect.
	/// </summary>
	public interface IDbObjectScripter
	{
		string GetCreateScript(DbObject dbObject);

		string GetAlterScript(DbObject dbObject, DbObject target);
	}

	/// <summary>
	/// Reads objects from the server.
	/// </summary>
	public interface IDbObjectDescriber
	{
		Devart.Shell.IOptionGroup Options { get; set; }

		bool ForceRefresh { get; set; }

		void DescribeSingleObject(IDbObject dbObject);
	}

	/// <summary>
	/// News of an object of the object manager.
	/// </summary>
	public class DbObjectEventArgs : EventArgs
	{
		public DbObjectEventArgs(IDbObject dbObject)
		{
			DbObject = dbObject;
		}

		public IDbObject DbObject { get; }
	}

	/// <summary>
	/// News of a renamed object: its identifiers before and after.
	/// </summary>
	public class DbObjectRenamedEventArgs : DbObjectEventArgs
	{
		public DbObjectRenamedEventArgs(IDbObject dbObject, object oldId, object newId) : base(dbObject)
		{
			OldId = oldId;
			NewId = newId;
		}

		public object OldId { get; }

		public object NewId { get; }
	}

	/// <summary>
	/// What a statistics sample counts.
	/// </summary>
	public enum SampleMeasurementUnit
	{
		Percent,
		Rows
	}

	/// <summary>
	/// Where an object stands against the server.
	/// </summary>
	public enum DbObjectState
	{
		None,
		Independent,
		Created,
		Existing,
		Changed,
		Actual,
		NotExisted
	}

	/// <summary>
	/// Which schemas the object lists read.
	/// </summary>
	public enum SchemaType
	{
		Generic,
		Active,
		ServerWide
	}

	/// <summary>
	/// A kind of database object, named as <see cref="IDbObject.ObjectType"/> names it; the names convert to kinds and back.
	/// </summary>
	public sealed class DbObjectType
	{
		private static readonly Dictionary<string, DbObjectType> types = new Dictionary<string, DbObjectType>(StringComparer.OrdinalIgnoreCase);

		public const string Database = "Database";
		public const string Schema = "Schema";
		public const string Table = "Table";
		public const string View = "View";
		public const string Column = "Column";
		public const string MaterializedView = "MaterializedView";
		public const string Cluster = "Cluster";

		private DbObjectType(string name)
		{
			Name = name;
		}

		public string Name { get; }

		public static DbObjectType FromString(string name)
		{
			lock (types)
			{
				DbObjectType type;
				if (!types.TryGetValue(name ?? string.Empty, out type))
					types[name ?? string.Empty] = type = new DbObjectType(name ?? string.Empty);
				return type;
			}
		}

		public static implicit operator DbObjectType(string name) => FromString(name);

		public static implicit operator string(DbObjectType type) => type?.Name;

		public override string ToString() => Name;
	}
}
