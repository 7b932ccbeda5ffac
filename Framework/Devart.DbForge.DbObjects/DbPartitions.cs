using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// How rows are split among partitions.
	/// </summary>
	public enum PartitionType
	{
		Undefined,
		Range,
		RangeColumns,
		List,
		ListColumns,
		Hash,
		Key,
		LinearHash,
		LinearKey
	}

	/// <summary>
	/// Where a partition stands in the clause.
	/// </summary>
	public enum PartitionLevel
	{
		Partition,
		Subpartition,
		Template
	}

	/// <summary>
	/// The PARTITION BY clause of a table or index of the servers that have one: how rows are split and the partitions.
	/// </summary>
	public class DbPartitionClause : DbObject
	{
		public DbPartitionClause(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Partitions = new DbObjectCollection(this, typeof(DbPartition));
			Template = new DbObjectCollection(this, typeof(DbPartition));
		}

		public DbTable OwnerTable => OwnerObject as DbTable ?? (OwnerObject?.OwnerObject as DbTable);

		public PartitionType PartitionType { get; set; }

		public PartitionType SubPartitionType { get; set; }

		public System.Collections.ArrayList PartitionColumns { get; set; } = new System.Collections.ArrayList();

		public System.Collections.ArrayList SubPartitionColumns { get; set; } = new System.Collections.ArrayList();

		public int SubPartitionHashQuantity { get; set; }

		/// <summary>
		/// True for the clause of an index partitioned as its table is.
		/// </summary>
		public bool IsLocalIndex { get; set; }

		public DbObjectCollection Partitions { get; private set; }

		/// <summary>
		/// The subpartitions every partition gets.
		/// </summary>
		public DbObjectCollection Template { get; private set; }

		public bool Filled { get; set; }

		public void Clear()
		{
			PartitionType = SubPartitionType = PartitionType.Undefined;
			PartitionColumns.Clear();
			SubPartitionColumns.Clear();
			Partitions.Clear();
			Template.Clear();
		}
	}

	/// <summary>
	/// A partition or subpartition and the values (criteria) that put rows in it.
	/// </summary>
	public class DbPartition : DbObject
	{
		public DbPartition(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			SubPartitions = new DbObjectCollection(this, typeof(DbPartition));
		}

		public PartitionLevel PartitionLevel { get; set; }

		private DbPartitionClause Clause => OwnerObject as DbPartitionClause ?? OwnerObject?.OwnerObject as DbPartitionClause;

		public PartitionType PartitionType => Clause == null ? PartitionType.Undefined : PartitionLevel == PartitionLevel.Partition ? Clause.PartitionType : Clause.SubPartitionType;

		public DbObjectCollection SubPartitions { get; private set; }

		public List<string> Criteria { get; set; } = new List<string>();

		public string CriteriaText => string.Join(", ", Criteria);

		/// <summary>
		/// Reads the criteria from their text: values separated by commas outside quotes and parentheses.
		/// </summary>
		public void LoadCriteria(string text)
		{
			Criteria.AddRange(Regex.Matches(text ?? string.Empty, @"(?:'[^']*'|\([^)]*\)|[^,'(])+").Cast<Match>().Select(match => match.Value.Trim()).Where(value => value.Length > 0));
		}

		public static bool InList(PartitionType type, PartitionType[] types)
		{
			return types.Contains(type);
		}

		public override string ToString() => Name;
	}
}
