using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// A B-tree index, possibly the one of a primary or unique key.
	/// </summary>
	public interface IRelationalIndex : IDbIndex
	{
		bool IsPrimary { get; set; }

		bool IsUniqueConstraint { get; set; }

		bool Clustered { get; set; }
	}

	/// <summary>
	/// An object whose name the server may have made up (a constraint declared without a name).
	/// </summary>
	public interface IDbSystemNamedObject
	{
		bool IsSystemNamed { get; set; }
	}

	/// <summary>
	/// A data type of a column: name, length (-1 for max), precision and scale.
	/// </summary>
	public class DbColumnType : ICloneable
	{
		private static readonly string[] stringTypes = { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname", "xml" };
		private static readonly string[] binaryTypes = { "binary", "varbinary", "image", "timestamp", "rowversion" };
		private static readonly string[] integerTypes = { "bit", "tinyint", "smallint", "int", "bigint" };
		private static readonly string[] numericTypes = { "tinyint", "smallint", "int", "bigint", "decimal", "numeric", "float", "real", "money", "smallmoney", "bit" };

		public DbColumnType()
		{
			Name = string.Empty;
		}

		public DbColumnType(string name, int length = 0, int? precision = null, int? scale = null)
		{
			Name = name;
			Length = length;
			Precision = precision;
			Scale = scale;
		}

		public string Name { get; set; }

		public int Length { get; set; }

		public int? Precision { get; set; }

		public int? Scale { get; set; }

		public virtual int DefaultLength => PropertyHasEffect("Length") ? 1 : 0;

		public virtual int? DefaultPrecision => BaseName == "float" ? 53 : PropertyHasEffect("Precision") ? 18 : (int?)null;

		public virtual int? DefaultScale => PropertyHasEffect("Scale") ? (BaseName == "datetime2" || BaseName == "time" || BaseName == "datetimeoffset" ? 7 : 0) : (int?)null;

		protected virtual string BaseName => (Name ?? string.Empty).ToLowerInvariant();

		public bool IsString => stringTypes.Contains(BaseName);

		public bool IsBinary => binaryTypes.Contains(BaseName);

		public bool IsInteger => integerTypes.Contains(BaseName);

		public bool IsNumeric => numericTypes.Contains(BaseName);

		/// <summary>
		/// True when the property means something for this type ("Length" for char types, "Precision"/"Scale" for decimals, …).
		/// </summary>
		public virtual bool PropertyHasEffect(string property)
		{
			switch (property)
			{
				case "Length":
					return new[] { "char", "varchar", "nchar", "nvarchar", "binary", "varbinary" }.Contains(BaseName);
				case "Precision":
					return new[] { "decimal", "numeric", "float" }.Contains(BaseName);
				case "Scale":
					return new[] { "decimal", "numeric", "datetime2", "time", "datetimeoffset" }.Contains(BaseName);
				default:
					return true;
			}
		}

		/// <summary>
		/// The type as a script writes it: varchar(50), nvarchar(max), decimal(18, 2), float(53).
		/// </summary>
		public virtual string GetTypeString(ServerInformation serverInformation = null)
		{
			string name = Name;
			if (PropertyHasEffect("Length"))
				return name + "(" + (Length < 0 ? "max" : Length.ToString(CultureInfo.InvariantCulture)) + ")";
			if (PropertyHasEffect("Precision") && Precision.HasValue)
				return name + "(" + Precision.Value.ToString(CultureInfo.InvariantCulture) + (PropertyHasEffect("Scale") && Scale.HasValue ? ", " + Scale.Value.ToString(CultureInfo.InvariantCulture) : string.Empty) + ")";
			if (PropertyHasEffect("Scale") && Scale.HasValue)
				return name + "(" + Scale.Value.ToString(CultureInfo.InvariantCulture) + ")";
			return name;
		}

		public virtual IEnumerable<string> GetNames()
		{
			return new[] { "bigint", "binary", "bit", "char", "date", "datetime", "datetime2", "datetimeoffset", "decimal", "float", "geography", "geometry",
				"hierarchyid", "image", "int", "money", "nchar", "ntext", "numeric", "nvarchar", "real", "smalldatetime", "smallint", "smallmoney",
				"sql_variant", "sysname", "text", "time", "timestamp", "tinyint", "uniqueidentifier", "varbinary", "varchar", "xml" };
		}

		public void InitializeFromModel(IDataTypeModel model)
		{
			Name = model.Name;
			Length = model.Length ?? (PropertyHasEffect("Length") ? DefaultLength : 0);
			Precision = model.Precision ?? DefaultPrecision;
			Scale = model.Scale ?? DefaultScale;
		}

		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		public virtual void CopyTo(DbColumnType target)
		{
			foreach (System.Reflection.PropertyInfo property in GetType().GetProperties().Where(property => property.CanRead && property.CanWrite && property.DeclaringType.IsInstanceOfType(target)))
				property.SetValue(target, property.GetValue(this));
		}

		/// <summary>
		/// The type's name, with (max) for a max length: nvarchar, nvarchar(max).
		/// </summary>
		public static explicit operator string(DbColumnType type) => type == null ? null : type.PropertyHasEffect("Length") && type.Length < 0 ? type.Name + "(max)" : type.Name;

		public override string ToString() => GetTypeString();
	}

	/// <summary>
	/// A column of a table or a view.
	/// </summary>
	public class DbColumn : DbObject, IDbColumn
	{
		public DbColumn(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			DataType = CreateDataType();
			Nullable = true;
		}

		protected virtual DbColumnType CreateDataType() => new DbColumnType("int");

		/// <summary>
		/// A column the server has keeps its name there in <see cref="DbObject.OldName"/> when renamed, so that the server renames it with its data.
		/// </summary>
		public override string Name
		{
			get { return base.Name; }
			set
			{
				if (!IsNotCreated && string.IsNullOrEmpty(OldName))
					OldName = base.Name;
				base.Name = value;
			}
		}

		public DbColumnType DataType { get; set; }

		public bool Nullable { get; set; }

		public bool IsComputed { get; set; }

		public bool IsPersisted { get; set; }

		public string ComputeExpression { get; set; }

		public virtual string DefaultValue { get; set; }

		public string Comment { get; set; }

		public string Collation { get; set; }

		public int Length
		{
			get { return DataType.Length; }
			set { DataType.Length = value; }
		}

		public int Precision
		{
			get { return DataType.Precision ?? 0; }
			set { DataType.Precision = value; }
		}

		public int Scale
		{
			get { return DataType.Scale ?? 0; }
			set { DataType.Scale = value; }
		}

		/// <summary>
		/// True when the column is in the table's primary key (set by the loader and the editors).
		/// </summary>
		public bool IsPrimary { get; set; }

		/// <summary>
		/// True when a one-column unique key is on the column.
		/// </summary>
		public bool IsUnique { get; set; }

		/// <summary>
		/// True when a unique key (or, with <paramref name="includePrimary"/>, the primary key) has the column.
		/// </summary>
		public bool IsInUniqueKey(bool includePrimary = true)
		{
			return (OwnerObject as DbTable)?.Constraints.OfType<DbUniqueKey>().Any(key => (includePrimary || !key.IsPrimary) && key.ContainsColumn(this)) ?? false;
		}
	}

	/// <summary>
	/// A table: its columns, indexes, constraints and triggers.
	/// </summary>
	public class DbTable : DbObject, IDbTable
	{
		public DbTable(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Columns = new DbColumnCollection(this, ColumnType);
			Indexes = new DbObjectCollection<DbIndex>(this, typeof(DbIndex));
			Constraints = new DbObjectCollection<IDbConstraint>(this, typeof(DbConstraint));
			Triggers = new DbObjectCollection(this, typeof(DbTrigger));
		}

		protected virtual Type ColumnType => typeof(DbColumn);

		public DbColumnCollection Columns { get; private set; }

		public DbObjectCollection<DbIndex> Indexes { get; private set; }

		public DbObjectCollection<IDbConstraint> Constraints { get; private set; }

		public DbObjectCollection Triggers { get; private set; }

		public string Comment { get; set; }

		public bool Partitioned { get; set; }

		/// <summary>
		/// The primary key; setting it replaces the key among the constraints (null removes it).
		/// </summary>
		public DbUniqueKey PrimaryKey
		{
			get { return Constraints.OfType<DbUniqueKey>().FirstOrDefault(key => key.IsPrimary); }
			set
			{
				DbUniqueKey old = PrimaryKey;
				if (old == value)
					return;
				int index = old != null ? Constraints.IndexOf(old) : 0;
				if (old != null)
					Constraints.Remove(old);
				if (value != null)
				{
					value.IsPrimary = true;
					Constraints.Insert(index, value);
				}
			}
		}

		public virtual IDbColumn CreateColumn()
		{
			return (DbColumn)Activator.CreateInstance(ColumnType, Container, DbObjectCollection.GetDefaultObjectName(Columns, true, "Column"), this);
		}

		/// <summary>
		/// A new constraint of <paramref name="type"/> ("Primary", "UniqueKey", "ForeignKey", "CheckConstraint"), not yet added.
		/// </summary>
		public virtual IDbConstraint CreateConstraint(string type)
		{
			switch (type)
			{
				case "Primary":
					return new DbUniqueKey(Container, "PK_" + Name, this) { IsPrimary = true };
				case "UniqueKey":
					return new DbUniqueKey(Container, DbObjectCollection.GetDefaultObjectName(Constraints, true, "UK_" + Name), this);
				case "ForeignKey":
					return new DbForeignKey(Container, DbObjectCollection.GetDefaultObjectName(Constraints, true, "FK_" + Name), this);
				case "CheckConstraint":
					return new DbCheckConstraint(Container, DbObjectCollection.GetDefaultObjectName(Constraints, true, "CK_" + Name), this);
				default:
					throw new ArgumentException("Unknown constraint type: " + type, nameof(type));
			}
		}

		public virtual IDbIndex CreateIndex(string type)
		{
			return new DbIndex(Container, DbObjectCollection.GetDefaultObjectName(Indexes, true, "IX_" + Name), this);
		}

		public virtual void DeleteConstraint(IDbConstraint constraint)
		{
			Constraints.Remove(constraint);
		}

		public void DeletePrimaryKey()
		{
			if (PrimaryKey != null)
				DeleteConstraint(PrimaryKey);
		}

		/// <summary>
		/// True when <paramref name="index"/> is the index of one of the table's keys.
		/// </summary>
		public static bool IsIndexConstraint(IDbTable table, IDbIndex index)
		{
			return table.Constraints.OfType<DbUniqueKey>().Any(key => key != index && string.Equals(key.IndexName ?? key.Name, index.Name, StringComparison.OrdinalIgnoreCase));
		}
	}

	/// <summary>
	/// An index; its columns refer to the table's columns, each with its sort order.
	/// </summary>
	public class DbIndex : DbObject, IDbIndex
	{
		/// <summary>
		/// How an index keeps a column: ascending, descending, or included at the leaf level.
		/// </summary>
		public enum SortOrderType
		{
			Ascending,
			Descending,
			Included,
			None
		}

		private Dictionary<DbObject, SortOrderType> sortOrders = new Dictionary<DbObject, SortOrderType>();

		public DbIndex(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Columns = new DbColumnCollection(this, typeof(DbColumn), false);
		}

		public override string ObjectType => "Index";

		public DbColumnCollection Columns { get; private set; }

		public bool Unique { get; set; }

		public virtual bool IsSortOrderSupported => true;

		/// <summary>
		/// The sort order of the column (of the index's column of that name when another instance is given).
		/// </summary>
		public SortOrderType GetSortOrder(IDbColumn column)
		{
			SortOrderType order;
			if (column is DbObject && sortOrders.TryGetValue((DbObject)column, out order))
				return order;
			KeyValuePair<DbObject, SortOrderType> named = sortOrders.FirstOrDefault(pair => string.Equals(pair.Key.Name, column?.Name, StringComparison.OrdinalIgnoreCase));
			return named.Key != null ? named.Value : SortOrderType.Ascending;
		}

		public void ChangeSortOrder(IDbColumn column, SortOrderType sortOrder)
		{
			DbObject key = Columns.Cast<DbObject>().FirstOrDefault(item => item == column) ?? Columns[column.Name] ?? (DbObject)column;
			sortOrders[key] = sortOrder;
		}

		public void AddColumn(IDbColumn column, SortOrderType sortOrder = SortOrderType.Ascending)
		{
			Columns.Add(column);
			sortOrders[(DbObject)column] = sortOrder;
		}

		public void RemoveColumn(IDbColumn column)
		{
			DbObject key = Columns.Cast<DbObject>().FirstOrDefault(item => item == column) ?? Columns[column.Name];
			Columns.Remove(key);
			if (key != null)
				sortOrders.Remove(key);
		}

		public void RemoveColumn(int index)
		{
			RemoveColumn(Columns[index]);
		}

		public void MoveColumn(int oldIndex, int newIndex)
		{
			Columns.Move(oldIndex, newIndex);
		}

		public static string GetSortOrderKeyword(SortOrderType sortOrder)
		{
			return sortOrder == SortOrderType.Descending ? "DESC" : sortOrder == SortOrderType.Ascending ? "ASC" : string.Empty;
		}
	}

	/// <summary>
	/// A constraint of a table; its columns refer to the table's columns.
	/// </summary>
	public abstract class DbConstraint : DbObject, IDbConstraint
	{
		protected DbConstraint(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Columns = new DbColumnCollection(this, typeof(DbColumn), false);
		}

		public abstract string Type { get; }

		/// <summary>
		/// The constraint's kind, as <see cref="Type"/> names it.
		/// </summary>
		public override string ObjectType => Type;

		public DbColumnCollection Columns { get; private set; }

		public void AddColumn(IDbColumn column)
		{
			Columns.Add(column);
		}

		public bool ContainsColumn(IDbColumn column)
		{
			return Columns.IndexOf(column.Name) >= 0;
		}
	}

	/// <summary>
	/// A primary or unique key: an index-like list of columns that is also a constraint.
	/// </summary>
	public class DbUniqueKey : DbIndex, IDbConstraint
	{
		public DbUniqueKey(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Unique = true;
		}

		/// <summary>
		/// "UniqueKey" for primary keys too; <see cref="Type"/> tells them apart.
		/// </summary>
		public override string ObjectType => "UniqueKey";

		public bool IsPrimary { get; set; }

		/// <summary>
		/// The index that enforces the key (the key's own name on SQL Server).
		/// </summary>
		public string IndexName { get; set; }

		public string Type => IsPrimary ? "Primary" : "UniqueKey";

		public bool ContainsColumn(IDbColumn column)
		{
			return ContainsColumn(column.Name);
		}

		public bool ContainsColumn(string columnName)
		{
			return Columns.IndexOf(columnName) >= 0;
		}
	}

	/// <summary>
	/// A foreign key: its columns and the columns of the referenced table.
	/// </summary>
	public class DbForeignKey : DbConstraint, IDbForeignKey
	{
		public DbForeignKey(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			DeleteRule = UpdateRule = "NO ACTION";
			Enabled = true;
		}

		public override string Type => "ForeignKey";

		private string referencedTableDatabase;

		/// <summary>
		/// The referenced table's database: the key's own unless another is set.
		/// </summary>
		public string ReferencedTableDatabase
		{
			get { return referencedTableDatabase ?? Owner; }
			set { referencedTableDatabase = value; }
		}

		public string ReferencedTableSchema { get; set; }

		public string ReferencedTableName { get; set; }

		/// <summary>
		/// Names of the referenced table's columns, one for each column of the key.
		/// </summary>
		public List<string> ReferencedColumns { get; private set; } = new List<string>();

		/// <summary>
		/// The name of the key the foreign key refers to.
		/// </summary>
		public string ReferencedConstraint { get; set; }

		public string DeleteRule { get; set; }

		public string UpdateRule { get; set; }

		public bool Enabled { get; set; }

		public string FullReferencedName => NameConverter.Build(ReferencedTableDatabase, ReferencedTableSchema, ReferencedTableName);

		public override string GenerateDefaultName()
		{
			return "FK_" + OwnerObject?.Name + "_" + ReferencedTableName;
		}
	}

	/// <summary>
	/// A CHECK constraint.
	/// </summary>
	public class DbCheckConstraint : DbConstraint
	{
		public DbCheckConstraint(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Enabled = true;
		}

		public override string Type => "CheckConstraint";

		public string Condition { get; set; }

		public bool Enabled { get; set; }
	}
}
