using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.DbForge.DbObjects.SqlServer
{
	/// <summary>
	/// Kind of a table.
	/// </summary>
	public enum TableType
	{
		Table,
		FileTable
	}

	/// <summary>
	/// Where an object's data lies: filegroup or partition scheme, text and FILESTREAM filegroups, compression.
	/// </summary>
	public class SqlStorageOptions : DbObject
	{
		public SqlStorageOptions(DbObject ownerObject) : base(ownerObject?.Container, "StorageOptions", ownerObject)
		{
		}

		/// <summary>
		/// The table or index whose storage this is.
		/// </summary>
		public DbObject DbObject => OwnerObject;

		public string Filegroup { get; set; }

		public string PartitionSchemeName { get; set; }

		public string PartitionColumnName { get; set; }

		/// <summary>
		/// FILESTREAM_ON: filegroup or partition scheme.
		/// </summary>
		public string FilestreamOption { get; set; }

		/// <summary>
		/// TEXTIMAGE_ON filegroup.
		/// </summary>
		public string TextFilegroup { get; set; }

		/// <summary>
		/// True when no ON clause names the filegroup (the database's default one is used).
		/// </summary>
		public bool IsDefaultFilegroup { get; set; } = true;

		public bool IsDefaultTextFilegroup { get; set; } = true;

		public bool IsDefaultFilestreamFilegroup { get; set; } = true;

		/// <summary>
		/// Compression ("NONE", "ROW", "PAGE", "COLUMNSTORE", …) and the partition numbers that have it.
		/// </summary>
		public Dictionary<string, List<int>> DataCompressions { get; set; } = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);

		public bool SortInTempDb { get; set; }
	}

	/// <summary>
	/// A SQL Server table: memory-optimized and durability, FileTable, storage, statistics.
	/// </summary>
	public class SqlTable : DbTable
	{
		public SqlTable(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Statistics = new DbObjectCollection(this, typeof(SqlStatistics));
			StorageOptions = new SqlStorageOptions(this);
		}

		protected override Type ColumnType => typeof(SqlColumn);

		public override string ObjectType => "Table";

		public override bool SupportsRefactoring => true;

		public bool IsMemoryOptimized { get; set; }

		/// <summary>
		/// True for SCHEMA_ONLY, false for SCHEMA_AND_DATA (as the editor's durability reads it).
		/// </summary>
		public bool Durability { get; set; }

		public TableType Type { get; set; }

		public string LockEscalation { get; set; }

		public DbObjectCollection Statistics { get; private set; }

		public SqlStorageOptions StorageOptions { get; set; }

		/// <summary>
		/// A snapshot of the table's constraints: callers add a new constraint to <c>Constraints</c> and then here.
		/// </summary>
		public ICollection<DbConstraint> ConstraintsWithoutKeys => Constraints.OfType<DbConstraint>().ToList();

		public SqlStatistics CreateStatistics()
		{
			return new SqlStatistics(Container, DbObjectCollection.GetDefaultObjectName(Statistics, true, "ST_" + Name), this);
		}

		public SqlDmlTrigger CreateTrigger(string name)
		{
			return new SqlDmlTrigger(Container, name ?? DbObjectCollection.GetDefaultObjectName(Triggers, true, "TR_" + Name), this);
		}

		public override IDbConstraint CreateConstraint(string type)
		{
			switch (type)
			{
				case "Primary":
					return new SqlUniqueKey(Container, "PK_" + Name, true, this);
				case "UniqueKey":
					return new SqlUniqueKey(Container, DbObjectCollection.GetDefaultObjectName(Constraints, true, "KEY_" + Name + "_"), false, this);
				case "ForeignKey":
					return new SqlForeignKey(Container, DbObjectCollection.GetDefaultObjectName(Constraints, true, "FK_" + Name + "_"), this);
				case "CheckConstraint":
					return new SqlCheckConstraint(Container, DbObjectCollection.GetDefaultObjectName(Constraints, true, "CK_" + Name + "_"), this);
				case "DefaultConstraint":
					return new SqlDefaultConstraint(Container, DbObjectCollection.GetDefaultObjectName(Constraints, true, "DF_" + Name + "_"), this);
				default:
					return base.CreateConstraint(type);
			}
		}

		/// <summary>
		/// A new index of <paramref name="type"/>: "ClusteredIndex", "NonClusteredIndex", "HashIndex", "PrimaryXmlIndex",
		/// "SecondaryXmlIndex", "SpatialIndex", "ClusteredColumnstoreIndex", "NonClusteredColumnstoreIndex"; not yet added.
		/// </summary>
		public override IDbIndex CreateIndex(string type)
		{
			string name = DbObjectCollection.GetDefaultObjectName(Indexes, true, "IX_" + Name + "_");
			switch (type)
			{
				case "HashIndex":
					return new SqlRelationalHashIndex(Container, name, this);
				case "PrimaryXmlIndex":
				case "SecondaryXmlIndex":
					return new SqlXmlIndex(Container, name, this) { IsPrimary = type == "PrimaryXmlIndex" };
				case "SpatialIndex":
					return new SqlSpatialIndex(Container, name, this);
				case "ClusteredColumnstoreIndex":
				case "NonClusteredColumnstoreIndex":
					return new SqlColumnstoreIndex(Container, name, this) { Clustered = type == "ClusteredColumnstoreIndex" };
				default:
					return new SqlRelationalIndex(Container, name, this) { Clustered = type == "ClusteredIndex" };
			}
		}

		/// <summary>
		/// The index that enforces <paramref name="key"/>, made from the key.
		/// </summary>
		public SqlRelationalIndex CreateKeyIndex(DbUniqueKey key)
		{
			SqlRelationalIndex index = new SqlRelationalIndex(Container, key.Name, this) { Unique = true, IsPrimary = key.IsPrimary, IsUniqueConstraint = !key.IsPrimary, Clustered = key.IsPrimary && GetClusteredIndex() == null };
			foreach (DbColumn column in key.Columns)
				index.AddColumn(column, key.GetSortOrder(column));
			return index;
		}

		public SqlIndex GetClusteredIndex()
		{
			return Indexes.OfType<SqlRelationalIndex>().FirstOrDefault(index => index.Clustered) ?? (SqlIndex)Indexes.OfType<SqlColumnstoreIndex>().FirstOrDefault(index => index.Clustered);
		}

		public static SqlRelationalIndex GetRelationalIndexByConstraint(IDbTable table, IDbConstraint constraint)
		{
			return table.Indexes.OfType<SqlRelationalIndex>().FirstOrDefault(index => (index.IsPrimary || index.IsUniqueConstraint) && string.Equals(index.Name, constraint.Name, StringComparison.OrdinalIgnoreCase));
		}

		public static SqlUniqueKey GetConstraintByRelationalIndex(IDbTable table, IDbIndex index)
		{
			return table.Constraints.OfType<SqlUniqueKey>().FirstOrDefault(key => string.Equals(key.Name, index.Name, StringComparison.OrdinalIgnoreCase));
		}
	}

	/// <summary>
	/// A SQL Server column: identity, collation, XML schema, FILESTREAM, sparse, its default constraint or bound default.
	/// </summary>
	public class SqlColumn : DbColumn
	{
		public SqlColumn(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		protected override DbColumnType CreateDataType() => new SqlColumnType("int");

		public override string ObjectType => "Column";

		public override bool SupportsRefactoring => true;

		/// <summary>
		/// The expression of its default constraint; for a column without one, the default written with the column when it is added.
		/// </summary>
		public override string DefaultValue
		{
			get { return GetDefaultConstraint()?.Condition ?? base.DefaultValue; }
			set { base.DefaultValue = value; }
		}

		public bool IsIdentity { get; set; }

		public decimal? IdentitySeed { get; set; }

		public decimal? IdentityIncrement { get; set; }

		public bool IsNotForReplication { get; set; }

		public bool IsRowGuidCol { get; set; }

		public bool IsSparse { get; set; }

		public string XmlSchemaCollection { get; set; }

		public bool IsXmlDocument { get; set; }

		public bool IsFileStream { get; set; }

		/// <summary>
		/// The bound default object (sp_bindefault) and its schema.
		/// </summary>
		public string DefaultName { get; set; }

		public string DefaultSchemaName { get; set; }

		public SqlDefaultConstraint GetDefaultConstraint()
		{
			return (OwnerObject as DbTable)?.Constraints.OfType<SqlDefaultConstraint>().FirstOrDefault(constraint => constraint.ContainsColumn(this));
		}
	}

	/// <summary>
	/// A SQL Server data type, system or user-defined (alias type, XML with its schema collection).
	/// </summary>
	public class SqlColumnType : DbColumnType
	{
		public SqlColumnType()
		{
		}

		public SqlColumnType(string name, int length = 0, int? precision = null, int? scale = null) : base(name, length, precision, scale)
		{
		}

		public bool IsUserDefined => !string.IsNullOrEmpty(UserDefinedName);

		/// <summary>
		/// The alias type's name when <see cref="IsUserDefined"/>; <see cref="DbColumnType.Name"/> is then its base type.
		/// </summary>
		public string UserDefinedName { get; set; }

		public string SchemaName { get; set; }

		public string XmlSchemaCollection { get; set; }

		public bool IsXml => string.Equals(Name, "xml", StringComparison.OrdinalIgnoreCase);

		public bool IsSpatial => string.Equals(Name, "geography", StringComparison.OrdinalIgnoreCase) || string.Equals(Name, "geometry", StringComparison.OrdinalIgnoreCase);

		public bool IsIntegralDecimal => (string.Equals(Name, "decimal", StringComparison.OrdinalIgnoreCase) || string.Equals(Name, "numeric", StringComparison.OrdinalIgnoreCase)) && (Scale ?? 0) == 0;

		public override string GetTypeString(ServerInformation serverInformation = null)
		{
			if (IsUserDefined)
				return SchemaObjectNameConverter.Default.Build(SchemaName, UserDefinedName);
			string text = base.GetTypeString(serverInformation);
			return IsXml && !string.IsNullOrEmpty(XmlSchemaCollection) ? text + "(" + XmlSchemaCollection + ")" : text;
		}
	}
}
