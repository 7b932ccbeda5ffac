/*
 * Exposes a SQL Server statistics object to a data-bound editor. Property getters read the current
 * SqlStatistics, and setters write to it, raising a change notification only when the value really
 * differs. When the edited object changes, OnDbObjectChanged clears the cached data, captures the
 * statistics and the owning table's or view's columns, and rebuilds Columns as per-column view
 * models that share the statistics' column collection. Header, density and histogram data are
 * loaded lazily by one DBCC SHOW_STATISTICS call and then cached. A subscribed column event drops
 * a column's view model when another sender reports that column removed from the same statistics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Devart.DbForge;
using Devart.DbForge.Data;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.DbForge.Utils;
using Devart.Shell;
using ColumnEditors2;
using ColumnEvents;
using MeasurementUnits;

namespace ExternalModels {
	internal class StatisticsViewModel : Devart.DbForge.DbObjects.DbObjectViewModel
	{
		/// <summary>
		/// Rows from the first result set of DBCC SHOW_STATISTICS as column name/value pairs; null
		/// means not loaded, and OnDbObjectChanged resets it with the other caches.
		/// </summary>
		private List<KeyValuePair<string, string>> headerData;
		private List<KeyValuePair<string, string>> densityData;
		private Devart.DbForge.Data.IDbDataTable histogramData;
		/// <summary>
		/// Captured in OnDbObjectChanged and used by the DBCC query, so later edits through
		/// NameValue do not change which statistics is queried.
		/// </summary>
		private string statisticsName;
		private IBindingList columns;
		private Devart.DbForge.DbObjects.SqlServer.SqlStatistics currentStatistics;
		/// <summary>
		/// Columns of the owning table or view, passed to each column view model as its lookup;
		/// null when the owner is neither.
		/// </summary>
		private Devart.DbForge.DbObjects.DbColumnCollection ownerColumns;
		public IBindingList Columns {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				// Created on first access; every list change, including the Clear in LoadColumns,
				// raises a Columns property change.
				if (columns == null) {
					columns = new BindingList<ColumnViewModel>();
					columns.ListChanged += (object sender, ListChangedEventArgs e) => OnPropertyChanged("Columns");
				}
				return columns;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<string> GetMissingColumnNames() {
			// Yields the names of owner columns that the statistics lacks, in owner order; for
			// example, owner columns A, B, C with statistics on B yield A, then C.
			foreach (DbColumn column in ((IDbTable)GetStatistics().OwnerObject).Columns) {
				if (GetStatistics().Columns.IndexOf(column) != -1)
					continue;
				yield return column.Name;
			}
		}
		[Bindable(true)]
		public string NameValue {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				if (DbObject != null)
					return DbObject.Name;
				return string.Empty;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				// Setting an unchanged name is a no-op, so no PropertyChanged fires.
				if (NameValue == value)
					return ;
				DbObject.Name = value;
				OnPropertyChanged("NameValue");
			}
		}
		[Bindable(true)]
		public string ColumnsString {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				// Joins the statistics' column names with a comma and space, for example "Id,
				// Name"; the emptiness check uses the view-model list, but the names come from the
				// statistics' collection.
				if (DbObject != null && Columns.Count != 0)
					return string.Join(", ", Enumerable.Select(Enumerable.Cast<DbObject>(GetStatistics().Columns), column => column.Name));
				return string.Empty;
			}
		}
		public string FilterExpressionValue {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				if (DbObject != null)
					return GetStatistics().FilterExpression;
				return string.Empty;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				if (FilterExpressionValue == value)
					return ;
				GetStatistics().FilterExpression = value;
				OnPropertyChanged("FilterExpressionValue");
			}
		}
		[Bindable(true)]
		public bool IsNoRecomputeValue {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return DbObject != null && GetStatistics().IsNorecompute; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				if (IsNoRecomputeValue == value)
					return ;
				GetStatistics().IsNorecompute = value;
				OnPropertyChanged("IsNoRecomputeValue");
			}
		}
		[Bindable(true)]
		public bool IsIncrementalValue {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return DbObject != null && GetStatistics().IsIncremental; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				if (IsIncrementalValue == value)
					return ;
				GetStatistics().IsIncremental = value;
				OnPropertyChanged("IsIncrementalValue");
			}
		}
		[Bindable(true)]
		public string LastUpdatedValue {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				if (DbObject == null)
					return null;
				// Not-yet-created statistics show "Never". Otherwise the getter shows the last
				// update in the current culture's general short date/time pattern "g", or an
				// unknown-date text when no date is known.
				if (GetStatistics().IsNotCreated)
					return GlossaryRes.Never;
				if (GetStatistics().LastUpdated != null)
					return GetStatistics().LastUpdated.Value.ToString("g");
				return MsSqlSR.StatisticsUpdateDateUnknown;
			}
		}
		public string SampleValue {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				if (DbObject != null) {
					if (GetStatistics().SampleValue != null)
						return GetStatistics().SampleValue.Value.ToString();
				}
				// "DEFAULT" stands for no explicit sample size (null); it is also returned when no
				// object is loaded.
				return "DEFAULT";
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				// "DEFAULT" maps back to null; any other text goes through long.Parse, which
				// throws FormatException on non-numeric input.
				long? newValue = value == "DEFAULT" ? default(long?) : long.Parse(value);
				long? currentValue = GetStatistics().SampleValue;
				// Compares HasValue as well as the value, so null and 0 count as different and
				// switching between them still updates.
				if (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault() && (currentValue.HasValue == newValue.HasValue))
					return ;
				GetStatistics().SampleValue = newValue;
				OnPropertyChanged("SampleValue");
			}
		}
		public MeasurementUnitOption SampleMeasurementUnitValue {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				// FromUnit throws NotSupportedException for any unit other than percent or rows.
				if (DbObject != null)
					return MeasurementUnitOption.FromUnit(GetStatistics().SampleMeasurementUnit);
				return MeasurementUnitOption.PercentUnit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				// Compares the underlying units, not option instances, so a new option carrying
				// the same unit causes no update.
				if (GetStatistics().SampleMeasurementUnit == value.GetUnit())
					return ;
				GetStatistics().SampleMeasurementUnit = value.GetUnit();
				OnPropertyChanged("SampleMeasurementUnitValue");
			}
		}
		public List<KeyValuePair<string, string>> HeaderData {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				// One load fills all three caches together, and headerData being null is what the
				// getters test to decide whether to load.
				if (headerData == null)
					LoadStatisticsData(GetStatistics());
				return headerData;
			}
		}
		public List<KeyValuePair<string, string>> DensityData {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				if (headerData == null)
					LoadStatisticsData(GetStatistics());
				return densityData;
			}
		}
		public Devart.DbForge.Data.IDbDataTable HistogramData {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				// Without histogram support, this getter runs no query and histogramData stays
				// null.
				if (IsHistogramSupported() && headerData == null)
					LoadStatisticsData(GetStatistics());
				return histogramData;
			}
		}
		public bool IsEditingEnabled {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return GetStatistics() != null && !GetStatistics().IsSystem; }
		}
		public bool IsIncrementalEnabled {
			// Incremental is offered only when editing is enabled, the server reports
			// SupportsIncremental, and the owner is a table rather than a view.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return IsEditingEnabled && ((IPropertyProvider)GetStatistics().ServerInformation).IsPropertySupported("SupportsIncremental") && GetStatistics().OwnerObject as Devart.DbForge.DbObjects.SqlServer.SqlTable != null; }
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsHistogramSupported() {
			// Requires a server version number of at least 9000000; below that, LoadStatisticsData
			// reads only the header and density result sets.
			return DbObject != null && DbObject.ServerInformation.ServerVersionNumber >= 9000000;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Devart.DbForge.DbObjects.SqlServer.SqlStatistics GetStatistics() {
			return currentStatistics;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetStatistics(Devart.DbForge.DbObjects.SqlServer.SqlStatistics statistics) {
			currentStatistics = statistics;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Devart.DbForge.DbObjects.DbColumnCollection GetOwnerColumns() {
			return ownerColumns;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetOwnerColumns(Devart.DbForge.DbObjects.DbColumnCollection columnCollection) {
			ownerColumns = columnCollection;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ValidateColumns() {
			// Reported as a user-facing message naming the statistics when it has no columns.
			if (Columns.Count == 0)
				throw new MessageException(string.Format(SqlObjectEditorsSR.SqlStatistics_EmptyColumns, base.DbObject.Name));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitializeColumnAt(int index) {
			// Wires a view model already placed in Columns at this index to the owner lookup and
			// the shared column collection, as LoadColumns does for the columns it creates.
			ColumnViewModel statisticColumnViewModel = (ColumnViewModel)(Columns[index]);
			statisticColumnViewModel.SetColumnLookup(GetOwnerColumns());
			statisticColumnViewModel.Columns = GetStatistics().Columns;
			AddDisposableComponent(statisticColumnViewModel);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveColumnAt(int index) {
			// Removes the entry at the same index from both lists, so the view-model list must
			// stay in the statistics' column order, as LoadColumns builds it.
			GetStatistics().Columns.RemoveAt(index); Columns.RemoveAt(index);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnDbObjectChanged() {
			// Cached query results belong to the previous object, so they are dropped first.
			headerData = null;
			densityData = null;
			histogramData = null;
			statisticsName = null;
			base.OnDbObjectChanged();
			// Null when the edited object is not a SqlStatistics; LoadColumns then leaves Columns
			// empty.
			SetStatistics(base.DbObject as Devart.DbForge.DbObjects.SqlServer.SqlStatistics);
			statisticsName = GetStatistics() != null ? GetStatistics().Name : null;
			Devart.DbForge.DbObjects.SqlServer.SqlTable table = base.DbObject != null ? base.DbObject.OwnerObject as SqlTable : null;
			Devart.DbForge.DbObjects.SqlServer.SqlView view = base.DbObject != null ? base.DbObject.OwnerObject as SqlView : null;
			// A table owner supplies its columns, then a view owner; any other owner gives null.
			SetOwnerColumns(((table != null) ? table.Columns : ((view != null) ? view.Columns : null)));
			LoadColumns();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void SubscribeEvents(bool subscribe) {
			base.SubscribeEvents(subscribe);
			// CanHandleColumnEvent decides which published column events reach OnColumnRemoved.
			if (subscribe)
				ServiceManager.Events.GetEvent<ColumnStatisticsSenderEvent>().Subscribe(OnColumnRemoved, CanHandleColumnEvent);
			else
				ServiceManager.Events.GetEvent<ColumnStatisticsSenderEvent>().Unsubscribe(OnColumnRemoved);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadColumns() {
			Columns.Clear();
			if (GetStatistics() == null)
				return ;
			// Creates one view model per statistics column, in the same order, each sharing the
			// statistics' column collection and the owner lookup.
			foreach (IDbColumn statisticsColumn in GetStatistics().Columns) {
				ColumnViewModel column = CreateColumnViewModel();
				column.DbObject = statisticsColumn;
				column.Columns = GetStatistics().Columns;
				column.SetColumnLookup(GetOwnerColumns());
				Columns.Add(column);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ColumnViewModel CreateColumnViewModel() {
			ColumnViewModel column = new ColumnViewModel();
			AddDisposableComponent(column);
			return column;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadStatisticsData(Devart.DbForge.DbObjects.SqlServer.SqlStatistics statistics)
		{
			// Statistics not yet on the server have nothing to query; the caches stay null, so
			// later accesses return here again.
			if (GetStatistics().IsNotCreated)
				return;
			var schemaNameConverter = IocContainerExtentions.Resolve<ISchemaObjectNameConverter>(ServiceManager.GetContainer(Devart.DbForge.Constants.SqlProviderId), new object[0]);
			try
			{
				// The owner's full name goes inside double quotes with embedded quotes doubled, so
				// dbo.T"1 becomes "dbo.T""1"; the statistics name is passed through the schema
				// name converter's Validate.
				QueryHelper.ExecuteReader(statistics.ConnectionSupport,
					string.Format(CultureInfo.InvariantCulture, "DBCC SHOW_STATISTICS(\"{0}\", {1})",
						(statistics.OwnerObject.FullName ?? string.Empty).Replace("\"", "\"\""), schemaNameConverter.Validate(statisticsName, ValidateOptions.ObjectName | ValidateOptions.Triggers)), reader =>
				{
					if (reader.Read())
						headerData = ReadRow(reader);
					// The result sets come in order (header, density vector, histogram), so
					// NextResult steps through them in that sequence.
					reader.NextResult();
					if (reader.Read())
						densityData = ReadRow(reader);
					if (IsHistogramSupported())
					{
						reader.NextResult();
						histogramData = statistics.ConnectionSupport.CreateDataTable();
						histogramData.ReturnProviderSpecificTypes = false;
						histogramData.FetchAll = true;
						histogramData.Open(reader);
					}
				});
			}
			catch (Exception ex)
			{
				// Query failures go to the shell's exception handler and are not rethrown, so any
				// cache not yet read stays null.
				ServiceManager.HandleException(this, ex);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<KeyValuePair<string, string>> ReadRow(IDataReader reader) {
			List<KeyValuePair<string, string>> row = new List<KeyValuePair<string, string>>();
			// Adds one pair per result column, mapping its name to its value as text; DBNull
			// becomes an empty string.
			for (int i = 0; i < reader.FieldCount; i++)
				row.Add(new KeyValuePair<string, string>(reader.GetName(i), Convert.ToString(reader.GetValue(i))));
			return row;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnColumnRemoved(KeyValuePair<IDbColumn, Devart.DbForge.DbObjects.SqlServer.SqlStatistics> pair) {
			// Matches the removed column by reference; when no view model wraps it, Remove
			// receives null and the list is unchanged.
			DbObjectViewModel viewModel = Enumerable.FirstOrDefault(Enumerable.Cast<DbObjectViewModel>(Columns), item => item.DbObject == pair.Key);
			Columns.Remove(viewModel);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanHandleColumnEvent(object sender, KeyValuePair<IDbColumn, Devart.DbForge.DbObjects.SqlServer.SqlStatistics> pair) {
			// Ignores events while nothing is loaded, or when the sender is this view model or one
			// of its own column view models; accepts only events about this statistics object.
			if (DbObject == null || sender == this || Columns.Contains(sender))
				return false;
			return pair.Value == DbObject;
		}
	}
}
