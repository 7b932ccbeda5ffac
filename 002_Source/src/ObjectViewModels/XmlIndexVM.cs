/*
 * Edits an XML index on a table through a view model over its SqlXmlIndex. Choosing the primary
 * XML index to build on replaces the index's columns with the first column of that primary index.
 * Lookups match the table's indexes by name against PrimaryXmlIndex. A shared event signals
 * changes to the underlying index, and changes to the column list raise notifications for the
 * bound properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using Devart.DbForge.DbObjects.SqlServer;

using Devart.Shell;

using IndexColumns;
using SqlIndexViewModels;
using SqlXmlIndexEvents;

namespace ObjectViewModels
{
	internal class XmlIndexViewModel : SqlIndexViewModel
	{
		
		public string PrimaryXmlIndex
		{
			get { return XmlIndex.PrimaryIndex; }
			set
			{
				if (PrimaryXmlIndex == value)
					return;

				// ToList makes a copy, so the loop walks that copy while each column is removed
				// from the index.
				foreach (IDbColumn column in Index.Columns.Cast<IDbColumn>().ToList())
					ViewModelHelper.RemoveColumnFromIndex(column, Index);

				// This must be set before FindPrimaryIndex runs, because the lookup compares index
				// names against this property.
				XmlIndex.PrimaryIndex = value;

				SqlXmlIndex index = FindPrimaryIndex();
				// If no index on the table matches the name, or the match has no columns, the
				// index stays empty.
				if (index != null && index.Columns.Count > 0)
					ViewModelHelper.AddColumnToIndex(index.Columns[0], Index, default(DbIndex.SortOrderType));

                UpdateColumns();

				OnPropertyChanged("PrimaryXmlIndex");
				OnPropertyChanged("Columns");
				OnPropertyChanged("ColumnsString");
			}
		}
		
		/// <summary>
		/// This is the first column of the selected primary XML index, or null if no index on the
		/// table matches the name or the match has no columns.
		/// </summary>
		public string PrimaryIndexColumn
		{
			get
			{
				SqlXmlIndex index = FindPrimaryIndex();
				if (index == null || index.Columns.Count < 1)
					return null;

				return index.Columns[0].Name;
			}
		}
		
		public string SecondaryIndexType
		{
			get { return XmlIndex.SecondaryIndexType; }
			set
			{
				if (SecondaryIndexType == value)
					return;

				XmlIndex.SecondaryIndexType = value;
				OnPropertyChanged("SecondaryIndexType");
			}
		}

		private SqlXmlIndex XmlIndex
		{
			// DbObject is assumed to be an SqlXmlIndex, so any other object makes this cast throw.
			get { return (SqlXmlIndex) DbObject; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SqlXmlIndex FindPrimaryIndex()
		{
			// The first index whose name matches is taken, and the as-cast yields null if that
			// index is not an SqlXmlIndex.
			return Table.Indexes.Cast<SqlIndex>().FirstOrDefault(IsPrimaryXmlIndexName) as SqlXmlIndex;
		}

		public string[] GetSecondaryIndexTypes()
		{
			return new string[3]
			{
				"PATH",
				"VALUE",
				"PROPERTY"
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string[] GetPrimaryXmlIndexNames()
		{
			// Only XML indexes marked primary are listed, giving the choices for PrimaryXmlIndex.
			return Table.Indexes.Cast<SqlIndex>()
				.Where(index => index.ObjectType == "XmlIndex" && ((SqlXmlIndex) index).IsPrimary)
				.Select(index => index.Name)
				.ToArray();
		}

		public override List<string> GetAvailableColumns()
		{
			List<string> columnNames = new List<string>();
			// A column is offered only if it has an XML data type, is not computed, and is not
			// already in the index.
			foreach (DbColumn column in Table.Columns)
				if (((SqlColumnType) column.DataType).IsXml && !column.IsComputed && Index.Columns.IndexOf(column) <= -1)
					columnNames.Add(column.Name);
			return columnNames;
		}

		protected override IBindingList CreateColumnsList()
		{
			return new BindingList<IndexColumnViewModel>();
		}

		protected override DbIndexColumnViewModel CreateColumnViewModelInstance()
		{
			return new IndexColumnViewModel();
		}

		protected override string GetIndexType()
		{
			if (!XmlIndex.IsPrimary)
				return DbObjectSqlSR.SecondaryXmlIndex;

			return DbObjectSqlSR.PrimaryXmlIndex;
		}

		protected override void OnColumnsListChanged()
		{
			base.OnColumnsListChanged();
			OnPropertyChanged("PrimaryIndexColumn");
		}

		protected override void SubscribeEvents(bool isSubscribe)
		{
			base.SubscribeEvents(isSubscribe);
			// Only events for which SameReferenceEventFilter returns true reach OnXmlIndexChanged.
			if (isSubscribe)
				ServiceManager.Events.GetEvent<SqlXmlIndexSenderEvent>().Subscribe(OnXmlIndexChanged, (object sender, SqlXmlIndex arg) => SameReferenceEventFilter(sender, arg));
			else
				ServiceManager.Events.GetEvent<SqlXmlIndexSenderEvent>().Unsubscribe(OnXmlIndexChanged);
		}

		private void OnXmlIndexChanged(SqlXmlIndex index)
		{
			OnPropertyChanged("PrimaryXmlIndex");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsPrimaryXmlIndexName(SqlIndex index)
		{
			return NameConverter.Compare(index.Name, PrimaryXmlIndex, (ValidateOptions) 40) == 0;
		}
	}
}
