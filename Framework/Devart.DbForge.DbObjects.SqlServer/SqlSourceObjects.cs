using System;
using Devart.Shell;

namespace Devart.DbForge.DbObjects.SqlServer
{
	/// <summary>
	/// A SQL Server view: definition, options, and the indexes, statistics and triggers it can have; its editor's index
	/// pages take it for a table, one without keys.
	/// </summary>
	public class SqlView : DbView, IDbTable
	{
		public SqlView(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Indexes = new DbObjectCollection<DbIndex>(this, typeof(SqlIndex));
			Constraints = new DbObjectCollection<IDbConstraint>(this, typeof(DbConstraint));
			Statistics = new DbObjectCollection(this, typeof(SqlStatistics));
		}

		public override string ObjectType => "View";

		public override bool SupportsRefactoring => true;

		/// <summary>
		/// The text of the view as the server keeps it; <see cref="DbSourceObject.Sql"/> again.
		/// </summary>
		public string DefinitionText
		{
			get { return Sql; }
			set { Sql = value; }
		}

		public bool IsEncrypted { get; set; }

		public bool CheckOption { get; set; }

		public bool IsSchemaBound { get; set; }

		public bool HasMetadata { get; set; }

		public DbObjectCollection<DbIndex> Indexes { get; private set; }

		public DbObjectCollection<IDbConstraint> Constraints { get; private set; }

		public DbObjectCollection Statistics { get; private set; }

		public DbUniqueKey PrimaryKey
		{
			get { return null; }
			set { throw new NotSupportedException("A view has no keys."); }
		}

		public IDbColumn CreateColumn()
		{
			throw new NotSupportedException("The columns of a view come from its query.");
		}

		public IDbConstraint CreateConstraint(string type)
		{
			throw new NotSupportedException("A view has no constraints.");
		}

		/// <summary>
		/// A new clustered ("ClusteredIndex") or nonclustered index, not yet added.
		/// </summary>
		public IDbIndex CreateIndex(string type)
		{
			return new SqlRelationalIndex(Container, DbObjectCollection.GetDefaultObjectName(Indexes, true, "IX_" + Name + "_"), this) { Clustered = type == "ClusteredIndex" };
		}

		public void DeleteConstraint(IDbConstraint constraint)
		{
			Constraints.Remove(constraint);
		}

		public void DeletePrimaryKey()
		{
		}

		public SqlStatistics CreateStatistics()
		{
			return new SqlStatistics(Container, DbObjectCollection.GetDefaultObjectName(Statistics, true, "ST_" + Name), this);
		}

		public SqlDmlTrigger CreateTrigger(string name)
		{
			return new SqlDmlTrigger(Container, name ?? DbObjectCollection.GetDefaultObjectName(Triggers, true, "TR_" + Name), this);
		}
	}

	/// <summary>
	/// A SQL Server trigger.
	/// </summary>
	public class SqlTrigger : DbTrigger
	{
		public SqlTrigger(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public bool IsDisabled { get; set; }

		public bool IsEncrypted { get; set; }
	}

	/// <summary>
	/// A DML trigger of a table or view: AFTER/INSTEAD OF and its events.
	/// </summary>
	public class SqlDmlTrigger : SqlTrigger
	{
		public SqlDmlTrigger(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Type = "AFTER";
		}

		/// <summary>
		/// AFTER or INSTEAD OF.
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// The events, as the trigger names them: "INSERT, UPDATE".
		/// </summary>
		public string Event { get; set; }

		public bool IsNotForReplication { get; set; }
	}

	/// <summary>
	/// Kind of a function by what it returns.
	/// </summary>
	public enum FunctionCategory
	{
		Unknown,
		Scalar,
		TableValued,
		Aggregate
	}

	/// <summary>
	/// A SQL Server function.
	/// </summary>
	public class SqlFunction : DbStoredProcedure
	{
		public SqlFunction(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public override string ObjectType => "Function";

		public FunctionCategory Category { get; set; }

		/// <summary>
		/// False for CLR functions.
		/// </summary>
		public bool IsClr { get; set; }

		public bool IsTSqlFunction() => !IsClr;

		public bool IsScalar() => Category == FunctionCategory.Scalar;

		public bool CanDebug() => IsTSqlFunction();

		public bool CanLaunchDebug() => IsTSqlFunction() && IsScalar();
	}

	/// <summary>
	/// A SQL Server stored procedure.
	/// </summary>
	public class SqlProcedure : DbStoredProcedure
	{
		public SqlProcedure(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public override string ObjectType => "Procedure";

		public bool CanDebug() => true;
	}

	/// <summary>
	/// A SQL Server synonym: another name of an object.
	/// </summary>
	public class SqlSynonym : DbSourceObject
	{
		public SqlSynonym(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public override string ObjectType => "Synonym";
	}

	/// <summary>
	/// A SQL Server sequence.
	/// </summary>
	public class SqlSequence : DbSourceObject
	{
		public SqlSequence(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public override string ObjectType => "Sequence";
	}

	/// <summary>
	/// A DDL trigger of a database: named in the database, in no schema.
	/// </summary>
	public class SqlDdlTrigger : DbSourceObject
	{
		public SqlDdlTrigger(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public override string ObjectType => "DdlTrigger";

		public override bool IsSchemaObject => false;

		public override string FullName => NameConverter.Build(Owner, Name);
	}
}
