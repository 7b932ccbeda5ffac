using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.DbForge.DbObjects.SqlServer
{
	/// <summary>
	/// A SQL Server index: the options of its WITH clause and its storage.
	/// </summary>
	public abstract class SqlIndex : DbIndex
	{
		protected SqlIndex(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			StorageOptions = new SqlStorageOptions(this);
			AllowPageLocks = AllowRowLocks = true;
		}

		public bool StatisticsNorecompute { get; set; }

		public bool IgnoreDupKey { get; set; }

		public bool IsDisabled { get; set; }

		public bool? AllowPageLocks { get; set; }

		public bool? AllowRowLocks { get; set; }

		public bool IsOnline { get; set; }

		/// <summary>
		/// Fill factor in percent; 0 for the server's default.
		/// </summary>
		public int Fillfactor { get; set; }

		public bool PadIndex { get; set; }

		public int MaxDop { get; set; }

		public string Comment { get; set; }

		public SqlStorageOptions StorageOptions { get; set; }
	}

	/// <summary>
	/// A B-tree index (clustered or not), possibly the index of a primary or unique key, filtered, partitioned.
	/// </summary>
	public class SqlRelationalIndex : SqlIndex, IRelationalIndex
	{
		public SqlRelationalIndex(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public bool Clustered { get; set; }

		public bool IsPrimary { get; set; }

		public bool IsUniqueConstraint { get; set; }

		/// <summary>
		/// The WHERE predicate of a filtered index.
		/// </summary>
		public string Filter { get; set; }

		public string PartitionColumn
		{
			get { return StorageOptions.PartitionColumnName; }
			set { StorageOptions.PartitionColumnName = value; }
		}

		/// <summary>
		/// True when the partitioning column is also a key or included column of the index.
		/// </summary>
		public bool IsPartitionColumnRegular { get; set; }
	}

	/// <summary>
	/// A hash index of a memory-optimized table.
	/// </summary>
	public class SqlRelationalHashIndex : SqlRelationalIndex
	{
		public SqlRelationalHashIndex(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public override string ObjectType => "HashIndex";

		public override bool IsSortOrderSupported => false;

		public int BucketCount { get; set; }
	}

	/// <summary>
	/// A primary or secondary (PATH, VALUE, PROPERTY) XML index.
	/// </summary>
	public class SqlXmlIndex : SqlIndex
	{
		public SqlXmlIndex(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			IsPrimary = true;
		}

		public override string ObjectType => "XmlIndex";

		public override bool IsSortOrderSupported => false;

		public bool IsPrimary { get; set; }

		/// <summary>
		/// The primary XML index a secondary one is built on.
		/// </summary>
		public string PrimaryIndex { get; set; }

		/// <summary>
		/// PATH, VALUE or PROPERTY.
		/// </summary>
		public string SecondaryIndexType { get; set; }
	}

	/// <summary>
	/// A spatial index: its tessellation, bounding box and grid densities.
	/// </summary>
	public class SqlSpatialIndex : SqlIndex
	{
		public SqlSpatialIndex(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			GridDensity = new List<string>();
			CellsPerObject = 16;
		}

		public override string ObjectType => "SpatialIndex";

		public override bool IsSortOrderSupported => false;

		/// <summary>
		/// GEOMETRY_GRID, GEOGRAPHY_GRID, GEOMETRY_AUTO_GRID or GEOGRAPHY_AUTO_GRID.
		/// </summary>
		public string GridTesselation { get; set; }

		public int CellsPerObject { get; set; }

		public double XMin { get; set; }

		public double YMin { get; set; }

		public double XMax { get; set; }

		public double YMax { get; set; }

		/// <summary>
		/// LOW, MEDIUM or HIGH for levels 1 to 4.
		/// </summary>
		public List<string> GridDensity { get; set; }
	}

	/// <summary>
	/// A clustered or nonclustered columnstore index.
	/// </summary>
	public class SqlColumnstoreIndex : SqlIndex
	{
		public SqlColumnstoreIndex(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public override string ObjectType => "ColumnstoreIndex";

		public override bool IsSortOrderSupported => false;

		public bool Clustered { get; set; }

		public string Filter { get; set; }

		public string PartitionColumn
		{
			get { return StorageOptions.PartitionColumnName; }
			set { StorageOptions.PartitionColumnName = value; }
		}

		/// <summary>
		/// True when the partitioning column is also a key or included column of the index.
		/// </summary>
		public bool IsPartitionColumnRegular { get; set; }
	}

	/// <summary>
	/// Statistics on columns of a table or view.
	/// </summary>
	public class SqlStatistics : DbObject
	{
		public SqlStatistics(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Columns = new DbColumnCollection(this, typeof(SqlColumn), false);
		}

		public override string ObjectType => "Statistics";

		public DbColumnCollection Columns { get; private set; }

		public string FilterExpression { get; set; }

		public bool IsNorecompute { get; set; }

		public bool IsIncremental { get; set; }

		public bool IsAutoCreated { get; set; }

		public DateTime? LastUpdated { get; set; }

		public long? SampleValue { get; set; }

		public SampleMeasurementUnit SampleMeasurementUnit { get; set; }
	}
}
