/*
 * Backs an editor for one SQL Server relational index. It exposes the index type, uniqueness,
 * filter, and key and included column lists for binding, and loads read-only usage and physical
 * statistics from the server on demand. Index-level settings are read and written through
 * GetRelationalIndex, which casts the inherited DbObject to SqlRelationalIndex. Usage statistics
 * are queried from sys.dm_db_index_usage_stats when UsageStatisticsData is first read.
 * GetPartitionNumbers fills a PartitionStatisticsCache with one empty slot per partition, and each
 * slot's fragmentation is queried from sys.dm_db_index_physical_stats only when a statistic for
 * that partition is first read. Changing PartitionNumber re-announces every statistic, and
 * OnDbObjectChanged discards both caches so a newly assigned index starts clean.
 */
namespace SqlIndexEditor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using Devart.DbForge;
    using Devart.DbForge.DbObjects;
    using Devart.DbForge.DbObjects.SqlServer;
    using Devart.DbForge.SqlServer;
    using Devart.DbForge.Utils;
    using Devart.Shell;
    using SqlIndexColumns;

    /// <summary>
    /// Represents SqlServer <see cref="DbIndexViewModel"/>.
    /// </summary>
    internal class SqlIndexViewModel : SqlIndexViewModels.SqlIndexViewModel
    {
        #region Fields

        /// <summary>
        /// Partition whose statistics the statistic properties report. It is 0 until LoadPartitions
        /// sets it to the first partition key, and it is reset to 0 when the index object changes.
        /// </summary>
        private long currentPartitionNumber;
        /// <summary>
        /// Cached name/value rows from the usage query. It stays null until a query returns a row,
        /// and it becomes an empty list if the query throws.
        /// </summary>
        private List<KeyValuePair<string, string>> usageStatistics;
        /// <summary>
        /// Lazily created cache of per-partition fragmentation. While it is null, the nullable
        /// statistics report null and Depth, PagesCount and Size report 0.
        /// </summary>
        private PartitionStatisticsCache partitionStatistics;

        #endregion

        #region Properties

        /// <summary>
        /// Determines whether the index is a non-clustered index that is not a unique constraint.
        /// </summary>
        public bool IsPlainNonClusteredIndex() => DbObject != null && !GetRelationalIndex().Clustered && !GetRelationalIndex().IsUniqueConstraint;
        #region override
        /// <summary>
        /// Gets string of selected columns 
        /// </summary>
        public override string ColumnsString
        {            
            get
            {
                // With no index or no columns there is nothing to list, so the empty string is
                // returned instead of joining an empty sequence.
                if (DbObject == null || Columns.Count == 0)
                {
                    return string.Empty;
                }
                // Only key columns are joined here; included columns go to IncludedColumnsString.
                // Column models with no DbObject are skipped. For example, key A, included B and
                // key C give "A, C" here and "B" there.
                IEnumerable<string> regularColumns = Columns.Cast<SqlIndexColumnViewModel>().Where(c => c.DbObject != null && !c.Included)
                    .Select(column => column.DbObject.Name);
                return string.Join(", ", regularColumns);
            }
        }

        public override string IncludedColumnsString
        {            
            get
            {
                if (DbObject == null || Columns.Count == 0)
                {
                    return string.Empty;
                }
                // Mirror of ColumnsString that keeps only columns flagged Included, joined in the
                // order they appear in Columns.
                IEnumerable<string> includedColumns = Columns.Cast<SqlIndexColumnViewModel>().Where(c => c.DbObject != null && c.Included)
                    .Select(column => column.DbObject.Name);
                return string.Join(", ", includedColumns);
            }
        }

        public List<KeyValuePair<string, string>> UsageStatisticsData
        {
            get
            {
                // The query runs only while the cache is null. A query that returns no row leaves
                // it null, so the next read queries again; a failed query stores an empty list,
                // which stops further attempts.
                if (usageStatistics == null)
                {
                    // Statistics are requested only when the server version number is at least 10
                    // * 1000 * 1000; otherwise the property returns null.
                    if (GetRelationalIndex() != null &&
                        GetRelationalIndex().ServerInformation.ServerVersionNumber >= 10 * 1000 * 1000)
                    {
                        LoadUsageStatistics(GetRelationalIndex());
                    }
                }
                return usageStatistics;
            }
        }
    
        public override bool UniqueEnabled
        {
            // Uniqueness cannot be toggled for a unique constraint, which GetUnique always reports
            // as unique. It also cannot be toggled for a clustered index on a view, which
            // SetIndexType forces to be unique.
            get { return base.UniqueEnabled && !GetRelationalIndex().IsUniqueConstraint && (!GetRelationalIndex().Clustered || DbObject.OwnerObject.ObjectType != "View"); }
        }

        /// <summary>
        /// Gets or sets the filter condition expression of the index.
        /// </summary>
        [Category("Filter")]
        public override string Filter
        {
            get { return DbObject != null ? GetRelationalIndex().Filter : string.Empty; }
            set
            {
                // Returning on an unchanged value avoids writing to the index and raising a
                // redundant "Filter" notification.
                if (Filter == value)
                    return;

                GetRelationalIndex().Filter = value;
                OnPropertyChanged("Filter");
            }
        }
        #endregion

        /// <summary>
        /// Determines whether <see cref="PartitionNumber"/> is enabled.
        /// </summary>
        public bool SupportsPartitionStatistics() => 
            DbObject != null && DbObject.ServerInformation.ServerVersionNumber >= 10 * 1000 * 1000 && !GetRelationalIndex().Clustered;

        /// <summary>
        /// Gets the array of partition number values.
        /// </summary>
        public long[] GetPartitionNumbers()
        {
            // A missing index or one not yet created on the server has no partitions to list, so
            // null is returned and no query runs.
            if (DbObject == null || DbObject.IsNotCreated)
            {
                return null;
            }

            // The first call builds the cache, and later calls reuse it. Keys come back in
            // ascending order because the cache is a SortedList.
            if (partitionStatistics == null)
            {
                LoadPartitions();
            }

            return partitionStatistics.GetPartitionKeys().ToArray();
        }

        /// <summary>
        /// Gets or sets partition number.
        /// </summary>
        [Category("General")]
        public long PartitionNumber
        {
            get { return currentPartitionNumber; }
            set
            {
                // Skipping an unchanged value avoids re-announcing all the statistic properties
                // below.
                if (currentPartitionNumber == value)
                    return;

                currentPartitionNumber = value;

                // Every statistic getter reads the fragmentation of PartitionNumber, so each one
                // is announced as changed. This lets bound views re-read them, which loads the new
                // partition's data on first access.
                OnPropertyChanged("PageFullness");
                OnPropertyChanged("TotalFragmentation");

                OnPropertyChanged("AverageRowSize");
                OnPropertyChanged("Depth");
                OnPropertyChanged("ForwardedRecordsCount");
                OnPropertyChanged("GhostRowsCount");
                OnPropertyChanged("LeafLevelRowsCount");
                OnPropertyChanged("MaxRowSize");
                OnPropertyChanged("MinRowSize");
                OnPropertyChanged("PagesCount");
                OnPropertyChanged("Size");
                OnPropertyChanged("PartitionNumber");
                OnPropertyChanged("VersionGhostRowsCount");
            }
        }

        [Category("Fragmentation")]
        public double? PageFullness => partitionStatistics?.GetFragmentation(PartitionNumber).PageFullness;

        [Category("Fragmentation")]
        public double? TotalFragmentation => partitionStatistics?.GetFragmentation(PartitionNumber).TotalFragmentation;

        [Category("General")]
        public double? AverageRowSize => partitionStatistics?.GetFragmentation(PartitionNumber).AverageRowSize;

        /// <summary>
        /// Depth and PagesCount are non-nullable, so a missing cache is reported as 0 rather than
        /// null.
        /// </summary>
        [Category("General")]
        public byte Depth => partitionStatistics?.GetFragmentation(PartitionNumber).Depth ?? 0;

        [Category("General")]
        public long? ForwardedRecordsCount => partitionStatistics?.GetFragmentation(PartitionNumber).ForwardedRecordsCount;

        [Category("General")]
        public long? GhostRowsCount => partitionStatistics?.GetFragmentation(PartitionNumber).GhostRowsCount;

        [Category("General")]
        public long? LeafLevelRowsCount => partitionStatistics?.GetFragmentation(PartitionNumber).LeafLevelRowsCount;

        [Category("General")]
        public int? MaxRowSize => partitionStatistics?.GetFragmentation(PartitionNumber).MaxRowSize;

        [Category("General")]
        public int? MinRowSize => partitionStatistics?.GetFragmentation(PartitionNumber).MinRowSize;

        [Category("General")]
        public long PagesCount => partitionStatistics?.GetFragmentation(PartitionNumber).PagesCount ?? 0;

        [Category("General")]
        public float Size
        {
            get
            {
                // Page count divided by 128 gives the size in megabytes, as the
                // FragmentationInfo.Size comment states; for example, 256 pages give 2.0. A null
                // cache makes the division null, and null is returned as 0.
                float? fileSize = partitionStatistics?.GetFragmentation(PartitionNumber).PagesCount / 128f;
                return fileSize ?? 0;
            }
        }

        [Category("General")]
        public long? VersionGhostRowsCount => partitionStatistics?.GetFragmentation(PartitionNumber).VersionGhostRowsCount;
        #endregion

        #region Methods

        /// <summary>
        /// Unchecked cast: the members that call it assume DbObject is a SqlRelationalIndex, and
        /// many of them test DbObject for null first.
        /// </summary>
        private SqlRelationalIndex GetRelationalIndex() => (SqlRelationalIndex) DbObject;

        /// <summary>
        /// Looks up the table constraint matching this index and returns null when no index is
        /// assigned.
        /// </summary>
        private SqlUniqueKey GetUniqueConstraint()
        {
            if (DbObject != null)
            {
                return SqlTable.GetConstraintByRelationalIndex(Table, GetRelationalIndex());
            }
            return null;
        }
        #region abstacrt class methods

        /// <summary>
        /// Gets list of allowed types of index.
        /// </summary>
        /// <returns>Collection of sting values of allowed types.</returns>
        public static string[] GetIndexTypeOptions()
        {
            // The two choices offered for IndexType. SetIndexType compares against the same
            // Clustered string to set the flag.
            return new [] { DbObjectSqlSR.Clustered, DbObjectSqlSR.Nonclustered };
        }

        protected override string GetIndexType()
        {
            if (DbObject == null)
            {
                return string.Empty;
            }
    
            // Type text is derived from the Clustered flag, so it always equals one of the two
            // strings from GetIndexTypeOptions.
            return GetRelationalIndex().Clustered ? DbObjectSqlSR.Clustered : DbObjectSqlSR.Nonclustered;
        }
    
        protected override void SetIndexType(string value)
        {
            // An unchanged type returns early, before the included columns are removed or the name
            // is regenerated.
            if (IndexType == value)
                return;

            bool isNameAutoGenerated = EditHelper.IsNameAutoGenerated(DbObject);
            GetRelationalIndex().Clustered = value == DbObjectSqlSR.Clustered;
            // A clustered index on a view is made unique. UniqueEnabled then keeps that setting
            // from being turned off.
            if (GetRelationalIndex().Clustered && DbObject.OwnerObject.ObjectType == "View")
            {
                Unique = true;
            }

            // Included columns are removed whenever the type changes. ToArray takes a snapshot
            // first, because Columns is modified inside the loop.
            foreach (var column in Columns.Cast<DbIndexColumnViewModel>().Where(c => GetRelationalIndex().GetSortOrder(c.Column) == DbIndex.SortOrderType.Included).ToArray())
            {
                ViewModelHelper.RemoveColumnFromIndex(column.Column, Index);
                Columns.Remove(column);
            }

            if (isNameAutoGenerated && EditHelper.AllowAutogenerateName(DbObject))
            {
                Name = EditHelper.GenerateName(DbObject, DbObjectViewModelHelper.GetIndexesAndConsrtaints(Table), AppendIndexerOptions.AppendForFirstEqual);
            }

            OnPropertyChanged("IndexType");
        }
    
        /// <summary>
        /// Supplies the index-specific name editor used for this view model's Name.
        /// </summary>
        protected override DbObjectNameViewModel CreateNameViewModelInstance()
        {
            return new IndexNameEditing.IndexNameViewModel();
        }
    
        /// <summary>
        /// Index options can change the filter, so the Filter property is re-announced after the
        /// base handling.
        /// </summary>
        protected override void OnIndexOptionsChanged(IDbIndex index)
        {
            base.OnIndexOptionsChanged(index);
            OnPropertyChanged("Filter");
        }

        protected override bool GetUnique()
        {
            // A unique constraint counts as unique even when the base value says otherwise,
            // because the flags are combined with OR.
            bool unique = base.GetUnique();
            if (DbObject != null)
            {
                unique |= GetRelationalIndex().IsUniqueConstraint;
            }
            return unique;
        }

        protected override void OnDbObjectChanged()
        {
            // Caches are cleared first, so the next read of usage or partition data queries the
            // newly assigned object instead of returning the previous index's data.
            usageStatistics = null;
            partitionStatistics = null;
            currentPartitionNumber = 0;
            base.OnDbObjectChanged();
        }
    
        protected override void UpdateColumns()
        {
            // The list is rebuilt from scratch every time. With no index, it is left empty.
            Columns.Clear();
            if (DbObject == null)
            {
                return;
            }

            foreach (IDbColumn column in Index.Columns)
            {
                // The partition column is hidden unless it is also a regular index column. Names
                // are compared by name only, ignoring server type, and Compare returns 0 on a
                // match.
                if (NameConverter.Compare(column.Name, GetRelationalIndex().PartitionColumn, ValidateOptions.NameOnly | ValidateOptions.IgnoreServerType) != 0 || GetRelationalIndex().IsPartitionColumnRegular)
                {
                    var model = CreateColumnViewModel();
                    model.DbObject = column;
                    model.Index = Index;
                    Columns.Add(model);
                }
            }
        }
    
        /// <summary>
        /// Lists the names of table columns that no existing column view model refers to, in the
        /// table's column order. These are the candidates for adding to the index.
        /// </summary>
        public override List<string> GetAvailableColumns()
        {
            List<string> availableColumns = new List<string>();
            IEnumerable<SqlIndexColumnViewModel> indexColumns = Columns.Cast<SqlIndexColumnViewModel>();

            foreach (DbColumn column in Table.Columns)
            {
                // Each table column is checked against every index column model, so the cost grows
                // with table columns times index columns.
                if (!indexColumns.Any(columnVm => columnVm.DbObject == column))
                {
                    availableColumns.Add(column.Name);
                }
            }
            return availableColumns;
        }
        #endregion

        /// <summary>
        /// Creates the view model of an index column.
        /// </summary>
        /// <returns>New index column view model.</returns>
        protected override DbIndexColumnViewModel CreateColumnViewModelInstance()
        {
            // Every column model is a SqlIndexColumnViewModel. ColumnsString,
            // IncludedColumnsString and GetAvailableColumns cast Columns to that type.
            return new SqlIndexColumnViewModel();
        }

        protected override IBindingList CreateColumnsList()
        {
            // A BindingList raises list-change events, so views bound to Columns see additions and
            // removals.
            return new BindingList<SqlIndexColumnViewModel>();
        }

        /// <summary>
        /// Loads the usage statistics of the index.
        /// </summary>
        private void LoadUsageStatistics(SqlRelationalIndex index)
        {
            // An index that does not exist on the server has no usage row, so no query is sent and
            // the cache stays null.
            if (index.IsNotCreated)
            {
                return;
            }
            var nameConverter = ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<ISchemaObjectNameConverter>();

            try
            {
                // The database name goes inside a quoted literal in DB_ID('...'), so single quotes
                // are doubled. For example, a'b becomes a''b. A null result is treated as an empty
                // name.
                string databaseName = (nameConverter.Validate(index.OwnerObject.Owner, ValidateOptions.NameOnly | ValidateOptions.IgnoreServerType) ?? string.Empty).Replace("'", "''");
                QueryHelper.ExecuteReader(index.ConnectionSupport,
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "SELECT user_seeks\r\n" +
                        "       , user_scans\r\n" +
                        "       , user_lookups\r\n" +
                        "       , user_updates\r\n" +
                        "       , last_user_seek\r\n" +
                        "       , last_user_scan\r\n" +
                        "       , last_user_lookup\r\n" +
                        "       , last_user_update\r\n" +
                        "FROM sys.dm_db_index_usage_stats\r\n" +
                        "WHERE database_id = DB_ID('{0}') AND object_id = {1} AND index_id = {2}",
                        databaseName, index.OwnerObject.ObjectId, index.ObjectId),
                    reader =>
                    {
                        // Only the first row is read; the object and index IDs in the WHERE clause
                        // select this index's row.
                        if (reader.Read())
                        {
                            usageStatistics = ReadStatistics(reader);
                        }
                    });
            }
            catch (Exception ex)
            {
                // Failures are reported rather than thrown, and an empty list is cached so the
                // query is not retried on every read.
                ServiceManager.HandleException(this, ex);

                usageStatistics = new List<KeyValuePair<string, string>>();
            }
        }
    
        /// <summary>
        /// Gets fields of data reader.
        /// </summary>
        /// <param name="reader">
        /// IDataReader instance
        /// </param>
        /// <returns>
        /// List of pair objects into which are added name of column and value of column in data reader.
        /// </returns>
        private List<System.Collections.Generic.KeyValuePair<string, string>> ReadStatistics(IDataReader reader)
        {
            // Turns the current row into one pair per column, using the column name as the key and
            // the value converted to string. The order follows the SELECT list.
            List<System.Collections.Generic.KeyValuePair<string, string>> statistics =
                new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();

            for (int i = 0; i < reader.FieldCount; i++)
            {
                statistics.Add(new System.Collections.Generic.KeyValuePair<string, string>(reader.GetName(i), System.Convert.ToString(reader.GetValue(i))));
            }
            return statistics;
        }

        /// <summary>
        /// Obtain fragmentation information.
        /// </summary>   
        private void LoadPartitions()
        {
            // A fresh cache is created before either branch, so GetPartitionNumbers can rely on it
            // being non-null after this call.
            partitionStatistics = new PartitionStatisticsCache(DbObject);

            // A non-partitioned index is treated as a single partition numbered 1. No count query
            // is run.
            if (!Partitioned)
            {
                partitionStatistics.SetFragmentation(1, null);
                currentPartitionNumber = 1;
                return;
            }

            var database = (SqlDatabase)DbObject.ConnectionSupport.CreateObjectByType(DbObject.OwnerObject.Owner, true, true, true, string.Empty, "Database");
            // Counts the rows in sys.partitions for this object and index. Each row becomes one
            // key, numbered 1 through the count.
            string cmd = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT COUNT_BIG(*) cnt FROM sys.partitions WHERE object_id = {0} AND index_id = {1}", DbObject.OwnerObject.ObjectId, DbObject.ObjectId);
            // The query text is passed through SqlMetadataSql.SpecifyDatabase together with the
            // database name of the index's owner.
            cmd = SqlMetadataSql.SpecifyDatabase(database.Name, cmd);

            ServiceManager.Wait.Start();
            QueryHelper.ExecuteReader(DbObject.ConnectionSupport, cmd, reader =>
            {
                if (reader.Read())
                {
                    long count = reader.GetInt64(reader.GetOrdinal("cnt"));
                    for (long i = 1; i <= count; i++)
                    {
                        // Slots start as null. The fragmentation query for a partition runs only
                        // when one of its statistics is first read.
                        partitionStatistics.SetFragmentation(i, null);
                    }
                }
            });

            // Partition keys are sorted, so the lowest number becomes the selected partition.
            currentPartitionNumber = partitionStatistics.GetPartitionKeys().First();
        }
        #endregion

        /// <summary>
        /// Holds the fragmentation data for each partition number of one index. It loads and stores
        /// a partition's data on its first read, then reuses it.
        /// </summary>
        private class PartitionStatisticsCache
        {
            /// <summary>
            /// A SortedList keeps the partition keys in ascending order for GetPartitionKeys and
            /// for First() in LoadPartitions. A null value marks a partition that has not been
            /// loaded yet.
            /// </summary>
            private readonly SortedList<long, FragmentationInfo> items = new SortedList<long, FragmentationInfo>();
            private readonly IDbObject dbObject;

            /// <summary>
            /// Initializes a new instance of the <see cref="PartitionStatisticsCache"/> class.
            /// </summary>
            public PartitionStatisticsCache(IDbObject obj)
            {
                dbObject = obj;
            }

            #region Indexers

            public FragmentationInfo GetFragmentation(long partitionNumber)
            {
                return GetOrLoadFragmentation(partitionNumber);
            }

            public void SetFragmentation(long index, FragmentationInfo value)
            {
                // The indexer adds a new key or replaces an existing one, so setting the same
                // partition twice leaves a single entry.
                items[index] = value;
            }

            public IList<long> GetPartitionKeys()
            {
                return items.Keys;
            }
            #endregion

            /// <summary>
            /// The partition number must already be a key. The SortedList indexer throws
            /// KeyNotFoundException for an unknown key instead of loading it.
            /// </summary>
            private FragmentationInfo GetOrLoadFragmentation(long partitionNumber)
            {
                // A null slot triggers the server query. The result is stored, so later reads of
                // any statistic for this partition reuse it.
                if (items[partitionNumber] == null)
                {
                    items[partitionNumber] = LoadFragmentation(partitionNumber);
                }

                return items[partitionNumber];
            }

            private FragmentationInfo LoadFragmentation(long partitionNumber)
            {
                // The owning database object is created only to supply its ObjectId as the first
                // argument of the statistics function.
                var database = (SqlDatabase)dbObject.ConnectionSupport.CreateObjectByType(dbObject.OwnerObject.Owner, true, true, true, string.Empty, "Database");
                // The function arguments are database, object, index and partition IDs plus the
                // SAMPLED scan mode. Only the IN_ROW_DATA allocation unit is kept, so the first
                // row read is the in-row data.
                string cmd = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "SELECT\r\n" +
                    "    avg_page_space_used_in_percent\r\n" +
                    "  , avg_fragmentation_in_percent\r\n" +
                    "  , avg_record_size_in_bytes\r\n" +
                    "  , index_depth\r\n" +
                    "  , forwarded_record_count\r\n" +
                    "  , ghost_record_count\r\n" +
                    "  , record_count\r\n" +
                    "  , max_record_size_in_bytes\r\n" +
                    "  , min_record_size_in_bytes\r\n" +
                    "  , page_count\r\n" +
                    "  , partition_number\r\n" +
                    "  , version_ghost_record_count\r\n" +
                    "FROM\r\n" +
                    "  sys.dm_db_index_physical_stats({0}, {1}, {2}, {3}, 'SAMPLED')\r\n" +
                    "WHERE\r\n" +
                    "  alloc_unit_type_desc = 'IN_ROW_DATA'",
                    database.ObjectId, dbObject.OwnerObject.ObjectId, dbObject.ObjectId, partitionNumber);
                // The info object is created before the query. If no row comes back, an empty
                // instance with default values is returned and cached.
                FragmentationInfo fragmentationInfo = new FragmentationInfo();
                try
                {
                    QueryHelper.ExecuteReader(dbObject.ConnectionSupport, cmd, reader =>
                    {
                        if (reader.Read())
                        {
                            fragmentationInfo.AverageRowSize = Devart.DbForge.DbObjects.DbObject.SafeGetValue<double?>(reader, "avg_record_size_in_bytes", null);
                            // index_depth and page_count are read directly with typed getters. The
                            // other columns use SafeGetValue with a null default.
                            fragmentationInfo.Depth = reader.GetByte(reader.GetOrdinal("index_depth"));
                            fragmentationInfo.ForwardedRecordsCount = Devart.DbForge.DbObjects.DbObject.SafeGetValue<long?>(reader, "forwarded_record_count", null);
                            fragmentationInfo.GhostRowsCount = Devart.DbForge.DbObjects.DbObject.SafeGetValue<long?>(reader, "ghost_record_count", null);
                            fragmentationInfo.LeafLevelRowsCount = Devart.DbForge.DbObjects.DbObject.SafeGetValue<long?>(reader, "record_count", null);
                            fragmentationInfo.MaxRowSize = Devart.DbForge.DbObjects.DbObject.SafeGetValue<int?>(reader, "max_record_size_in_bytes", null);
                            fragmentationInfo.MinRowSize = Devart.DbForge.DbObjects.DbObject.SafeGetValue<int?>(reader, "min_record_size_in_bytes", null);
                            fragmentationInfo.PagesCount = reader.GetInt64(reader.GetOrdinal("page_count"));
                            fragmentationInfo.PartitionNumber = partitionNumber;

                            fragmentationInfo.VersionGhostRowsCount = Devart.DbForge.DbObjects.DbObject.SafeGetValue<long?>(reader, "version_ghost_record_count", null);
                            // The server reports percentages. Dividing by 100 stores a fraction;
                            // for example, 87.5 becomes 0.875. Null stays null.
                            double? pageFullness = Devart.DbForge.DbObjects.DbObject.SafeGetValue<double?>(reader, "avg_page_space_used_in_percent", null);
                            if (pageFullness != null)
                            {
                                pageFullness /= 100;
                            }

                            fragmentationInfo.PageFullness = pageFullness;
                            double? totalFragmentation = Devart.DbForge.DbObjects.DbObject.SafeGetValue<double?>(reader, "avg_fragmentation_in_percent", null);
                            if (totalFragmentation != null)
                            {
                                totalFragmentation /= 100;
                            }

                            fragmentationInfo.TotalFragmentation = totalFragmentation;
                        }
                    });
                }
                finally
                {
                    // The wait indicator is stopped in finally, so it ends even when the query
                    // throws.
                    ServiceManager.Wait.Stop();
                }
                return fragmentationInfo;
            }
        }
        /// <summary>
        /// Data holder for one partition's physical statistics, with one property per column read
        /// by LoadFragmentation. PageFullness and TotalFragmentation hold fractions, not
        /// percentages.
        /// </summary>
        internal class FragmentationInfo
        {
            /// <summary>
            /// Gets the fullness of pages.
            /// </summary>
            public double? PageFullness
            {
                get { return pageFullness; }
                set { pageFullness = value; }
            }

            /// <summary>
            /// Fraction of page space in use, from 0 to 1, or null when the server returns no
            /// value.
            /// </summary>
            private double? pageFullness;

            /// <summary>
            /// Gets the total fragmentation of leaf pages in an index.
            /// </summary>
            public double? TotalFragmentation
            {
                get { return totalFragmentation; }
                set { totalFragmentation = value; }
            }

            private double? totalFragmentation;

            /// <summary>
            /// Gets the average size of data rows.
            /// </summary>
            public double? AverageRowSize
            {
                get { return averageRowSize; }
                set { averageRowSize = value; }
            }

            private double? averageRowSize;

            /// <summary>
            /// Gets the depth of an index.
            /// </summary>
            public byte Depth
            {
                get { return depth; }
                set { depth = value; }
            }

            private byte depth;

            /// <summary>
            /// Gets the number of forwarded records.
            /// </summary>
            public long? ForwardedRecordsCount
            {
                get { return forwardedRecordsCount; }
                set { forwardedRecordsCount = value; }
            }

            private long? forwardedRecordsCount;

            /// <summary>
            /// Gets the number of ghost records.
            /// </summary>
            public long? GhostRowsCount
            {
                get { return ghostRowsCount; }
                set { ghostRowsCount = value; }
            }

            private long? ghostRowsCount;

            /// <summary>
            /// Gets the number of leaf level rows.
            /// </summary>
            public long? LeafLevelRowsCount
            {
                get { return leafLevelRowsCount; }
                set { leafLevelRowsCount = value; }
            }

            private long? leafLevelRowsCount;

            /// <summary>
            /// Gets the maximum size of data rows.
            /// </summary>
            public int? MaxRowSize
            {
                get { return maxRowSize; }
                set { maxRowSize = value; }
            }

            private int? maxRowSize;

            /// <summary>
            /// Gets the minimum size of data rows.
            /// </summary>
            public int? MinRowSize
            {
                get { return minRowSize; }
                set { minRowSize = value; }
            }

            private int? minRowSize;

            /// <summary>
            /// Gets the number of data pages.
            /// </summary>
            [Category("General")]
            public long PagesCount
            {
                get { return pagesCount; }
                set { pagesCount = value; }
            }

            /// <summary>
            /// The page count comes straight from page_count. Size is derived from it as 1/128 of
            /// this value.
            /// </summary>
            private long pagesCount;

            /// <summary>
            /// Gets the total number of megabytes of index ( 1/128 of PagesCount).
            /// </summary>
            public string Size
            {
                get { return size; }
                set { size = value; }
            }

            private string size;

            /// <summary>
            /// Gets the partition number.
            /// </summary>
            public long PartitionNumber
            {
                get { return partitionNumber; }
                set { partitionNumber = value; }
            }

            /// <summary>
            /// The partition this data was loaded for. LoadFragmentation sets it only when a row is
            /// read, so otherwise it keeps its default of 0.
            /// </summary>
            private long partitionNumber;

            /// <summary>
            /// Gets the number of ghost records with row versioning.
            /// </summary>
            public long? VersionGhostRowsCount
            {
                get { return versionGhostRowsCount; }
                set { versionGhostRowsCount = value; }
            }

            private long? versionGhostRowsCount;
        }
    }
}
