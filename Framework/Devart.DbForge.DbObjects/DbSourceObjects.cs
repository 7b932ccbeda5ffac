using System;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// An object defined by its source text (view, trigger, routine).
	/// </summary>
	public abstract class DbSourceObject : DbObject
	{
		protected DbSourceObject(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		/// <summary>
		/// The object's definition as the server keeps it (its CREATE statement).
		/// </summary>
		public string Sql { get; set; }

		public string Body
		{
			get { return Sql; }
			set { Sql = value; }
		}

		public string Comment { get; set; }

		/// <summary>
		/// The text a user edits; <see cref="Sql"/> takes it when the object is saved.
		/// </summary>
		public string SourceText { get; set; }

		public void OnSave()
		{
			if (SourceText != null)
				Sql = SourceText;
		}
	}

	/// <summary>
	/// A view and its columns.
	/// </summary>
	public class DbView : DbSourceObject, IDbView
	{
		public DbView(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Columns = new DbColumnCollection(this, typeof(DbColumn));
			Triggers = new DbObjectCollection(this, typeof(DbTrigger));
		}

		public DbColumnCollection Columns { get; private set; }

		public DbObjectCollection Triggers { get; private set; }
	}

	/// <summary>
	/// A trigger of a table or view; named within the schema of its table.
	/// </summary>
	public class DbTrigger : DbSourceObject
	{
		public DbTrigger(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public override string ObjectType => "Trigger";

		public override bool IsSchemaObject => true;

		public string TableName
		{
			get { return tableName ?? OwnerObject?.Name; }
			set { tableName = value; }
		}

		private string tableName;

		/// <summary>
		/// The owner (database) of the trigger's table; the table's schema is the trigger's.
		/// </summary>
		public string TableOwner
		{
			get { return tableOwner ?? OwnerObject?.Owner ?? Owner; }
			set { tableOwner = value; }
		}

		private string tableOwner;
	}

	/// <summary>
	/// A stored procedure and its parameters.
	/// </summary>
	public class DbStoredProcedure : DbSourceObject, IDbProcedure
	{
		public DbStoredProcedure(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Parameters = new DbObjectCollection(this, typeof(DbParameter));
		}

		public DbObjectCollection Parameters { get; private set; }
	}

	/// <summary>
	/// A parameter of a routine and the value a run gives it.
	/// </summary>
	public class DbParameter : DbObject
	{
		public DbParameter(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			DataType = new DbColumnType();
		}

		public DbColumnType DataType { get; set; }

		public object Value { get; set; }
	}

	/// <summary>
	/// A database and the lists of its objects.
	/// </summary>
	public class DbDatabase : DbObject
	{
		public DbDatabase(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Tables = new DbObjectCollection(this, TableType);
			Views = new DbObjectCollection(this, ViewType);
		}

		protected virtual Type TableType => typeof(DbTable);

		protected virtual Type ViewType => typeof(DbView);

		public override string ObjectType => "Database";

		public override bool IsSchemaObject => false;

		public override string Owner
		{
			get { return base.Owner; }
			set { base.Owner = value; }
		}

		public override string FullName => NameConverter.QuoteName(Name);

		public DbObjectCollection Tables { get; private set; }

		public DbObjectCollection Views { get; private set; }

		public string Comment { get; set; }
	}
}
