// Stand-in for SQL Server (no server can run here): CREATE/ALTER DATABASE with files, filegroups and options, recorded
// in master's sys.databases/sys.master_files and the database's sys.filegroups/sys.database_files; the change tracking,
// FILESTREAM, Query Store options and ALTER DATABASE SCOPED CONFIGURATION in their catalog views.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    sealed partial class Executor
    {
        static readonly Dictionary<string, string> OnOffOptions = new Dictionary<string, string>
        {
            ["AutoClose"] = "is_auto_close_on", ["AutoShrink"] = "is_auto_shrink_on", ["AutoCreateStatistics"] = "is_auto_create_stats_on",
            ["AutoUpdateStatistics"] = "is_auto_update_stats_on", ["AutoUpdateStatisticsAsync"] = "is_auto_update_stats_async_on", ["AnsiNullDefault"] = "is_ansi_null_default_on",
            ["AnsiNulls"] = "is_ansi_nulls_on", ["AnsiPadding"] = "is_ansi_padding_on", ["AnsiWarnings"] = "is_ansi_warnings_on", ["ArithAbort"] = "is_arithabort_on",
            ["ConcatNullYieldsNull"] = "is_concat_null_yields_null_on", ["NumericRoundAbort"] = "is_numeric_roundabort_on", ["QuotedIdentifier"] = "is_quoted_identifier_on",
            ["RecursiveTriggers"] = "is_recursive_triggers_on", ["CursorCloseOnCommit"] = "is_cursor_close_on_commit_on", ["Trustworthy"] = "is_trustworthy_on",
            ["DBChaining"] = "is_db_chaining_on", ["ReadCommittedSnapshot"] = "is_read_committed_snapshot_on", ["DateCorrelationOptimization"] = "is_date_correlation_on",
            ["Encryption"] = "is_encrypted", ["HonorBrokerPriority"] = "is_honor_broker_priority_on", ["SupplementalLogging"] = "is_supplemental_logging_enabled",
            ["MemoryOptimizedElevateToSnapshot"] = "is_memory_optimized_elevate_to_snapshot_on", ["MixedPageAllocation"] = "is_mixed_page_allocation_on",
            ["TemporalHistoryRetention"] = "is_temporal_history_retention_enabled", ["QueryStore"] = "is_query_store_on",
        };

        // The options only a contained database has: their keyword and column of sys.databases (NULL while not contained).
        static readonly Dictionary<string, (string Keyword, string Column)> ContainedOptions = new Dictionary<string, (string, string)>
        {
            ["DefaultLanguage"] = ("DEFAULT_LANGUAGE", "default_language_name"), ["DefaultFullTextLanguage"] = ("DEFAULT_FULLTEXT_LANGUAGE", "default_fulltext_language_name"),
            ["NestedTriggers"] = ("NESTED_TRIGGERS", "is_nested_triggers_on"), ["TransformNoiseWords"] = ("TRANSFORM_NOISE_WORDS", "is_transform_noise_words_on"),
            ["TwoDigitYearCutoff"] = ("TWO_DIGIT_YEAR_CUTOFF", "two_digit_year_cutoff"),
        };

        static readonly Dictionary<string, string> ScopedConfigurations = new Dictionary<string, string>
        {
            ["MaxDop"] = "MAXDOP", ["LegacyCardinalityEstimate"] = "LEGACY_CARDINALITY_ESTIMATION", ["ParameterSniffing"] = "PARAMETER_SNIFFING", ["QueryOptimizerHotFixes"] = "QUERY_OPTIMIZER_HOTFIXES",
        };

        void CreateDatabase(CreateDatabaseStatement create)
        {
            // SQL Server accepts FOR ATTACH, FOR ATTACH_REBUILD_LOG and AS SNAPSHOT OF. This stub
            // refuses every one of them, and it also refuses AS COPY OF.
            if (create.AttachMode != AttachMode.None || create.DatabaseSnapshot != null || create.CopyOf != null)
                throw new SqlServerException("Attaching, copying and snapshots of databases are not supported by the stand-in SQL Server.");
            var name = create.DatabaseName.Value;
            var database = Server.CreateDatabase(name);
            try
            {
                if (create.Collation != null) SetDatabase(database, "collation_name", create.Collation.Value);
                if (create.Containment != null) SetContainment(database, create.Containment.Value == ContainmentOptionKind.Partial);
                var fileId = 0;
                var dataFiles = create.FileGroups.SelectMany(g => g.FileDeclarations).ToList();
                foreach (var group in create.FileGroups)
                {
                    var dataSpace = 1L;
                    if (group.Name != null && !string.Equals(group.Name.Value, "PRIMARY", StringComparison.OrdinalIgnoreCase))
                        dataSpace = AddFileGroup(database, group.Name.Value, group.ContainsFileStream, group.ContainsMemoryOptimizedData, group.IsDefault);
                    foreach (var file in group.FileDeclarations)
                    {
                        fileId = fileId == 1 ? 3 : fileId + 1;
                        AddFile(database, fileId, group.ContainsFileStream || group.ContainsMemoryOptimizedData ? 2 : 0, dataSpace, file, name);
                    }
                }
                if (dataFiles.Count == 0) Server.AddFile(database, 1, 0, 1, name, Server.DataDirectory + name + ".mdf", 1024, -1, 8192, false);
                var logId = 2;
                foreach (var file in create.LogOn) { AddFile(database, logId, 1, 0, file, name + "_log"); logId = Math.Max(3, fileId + 1); fileId = logId; }
                if (create.LogOn.Count == 0) Server.AddFile(database, 2, 1, 0, name + "_log", Server.DataDirectory + name + "_log.ldf", 1024, 268435456, 8192, false);
                foreach (var option in create.Options) SetOption(database, option);
            }
            catch
            {
                Server.DropDatabase(name);
                throw;
            }
        }

        long AddFileGroup(Database database, string name, bool fileStream, bool memoryOptimized, bool isDefault)
        {
            if (database.Scalar("SELECT 1 FROM \"sys.data_spaces$\" WHERE name = @0", name) != null)
                throw new SqlServerException($"Cannot add filegroup '{name}' because it already exists in database '{database.Name}'.", 1719);
            var id = Convert.ToInt64(database.Scalar("SELECT max(data_space_id) + 1 FROM \"sys.data_spaces$\""));
            var (type, description) = fileStream ? ("FD", "FILESTREAM_DATA_FILEGROUP") : memoryOptimized ? ("FX", "MEMORY_OPTIMIZED_DATA_FILEGROUP") : ("FG", "ROWS_FILEGROUP");
            if (isDefault) database.Execute("UPDATE \"sys.data_spaces$\" SET is_default = 0");
            database.Execute("INSERT INTO \"sys.data_spaces$\" VALUES (@0, @1, @2, @3, @4, 0, @5, NULL, 0, 0)", name, id, type, description, isDefault, Guid.NewGuid().ToString());
            return id;
        }

        static int Pages(Literal size, MemoryUnit unit)
        {
            var value = double.Parse(size.Value, CultureInfo.InvariantCulture);
            var kilobytes = unit == MemoryUnit.KB ? value : unit == MemoryUnit.GB ? value * 1024 * 1024 : unit == MemoryUnit.TB ? value * 1024 * 1024 * 1024 : value * 1024;
            return (int)(kilobytes / 8);
        }

        void AddFile(Database database, int fileId, int type, long dataSpace, FileDeclaration file, string defaultName)
        {
            var name = file.Options.OfType<NameFileDeclarationOption>().FirstOrDefault()?.LogicalFileName.Value ?? defaultName;
            var physical = file.Options.OfType<FileNameFileDeclarationOption>().FirstOrDefault()?.OSFileName.Value ?? Server.DataDirectory + name + (type == 1 ? ".ldf" : ".ndf");
            var size = file.Options.OfType<SizeFileDeclarationOption>().FirstOrDefault() is SizeFileDeclarationOption s ? Pages(s.Size, s.Units) : 1024;
            var maxSize = file.Options.OfType<MaxSizeFileDeclarationOption>().FirstOrDefault() is MaxSizeFileDeclarationOption m ? (m.Unlimited ? -1 : Pages(m.MaxSize, m.Units)) : type == 1 ? 268435456 : -1;
            var growth = file.Options.OfType<FileGrowthFileDeclarationOption>().FirstOrDefault();
            var percent = growth?.Units == MemoryUnit.Percent;
            var growthValue = growth == null ? 8192 : percent ? int.Parse(growth.GrowthIncrement.Value, CultureInfo.InvariantCulture) : Pages(growth.GrowthIncrement, growth.Units);
            if (database.Scalar("SELECT 1 FROM \"sys.database_files\" WHERE name = @0", name) != null)
                throw new SqlServerException($"The logical file name \"{name}\" is already in use. Choose a different name.", 1828);
            Server.AddFile(database, fileId, type, (int)dataSpace, name, physical, size, maxSize, growthValue, percent);
        }

        void SetDatabase(Database database, params object[] columnsAndValues)
        {
            for (var i = 0; i < columnsAndValues.Length; i += 2)
                Server.Master.Execute($"UPDATE \"sys.databases\" SET {columnsAndValues[i]} = @0 WHERE database_id = @1", columnsAndValues[i + 1], database.Id);
        }

        bool IsContained(Database database) => Convert.ToInt32(Server.Master.Scalar("SELECT containment FROM \"sys.databases\" WHERE database_id = @0", database.Id)) != 0;

        // A database made contained takes the server's settings of its contained options (default language us_english, nested triggers on, ...); one made NONE drops them.
        void SetContainment(Database database, bool partial)
        {
            // SQL Server lets CONTAINMENT = PARTIAL through only while the server option
            // 'contained database authentication' is on. This stub sets containment without
            // checking any server setting.
            if (IsContained(database) == partial) return;
            SetDatabase(database, "containment", partial ? 1 : 0, "containment_desc", partial ? "PARTIAL" : "NONE", "default_language_name", partial ? "us_english" : null, "default_fulltext_language_name", partial ? "English" : null,
                "is_nested_triggers_on", partial ? (object)true : null, "is_transform_noise_words_on", partial ? (object)false : null, "two_digit_year_cutoff", partial ? (object)2049 : null);
        }

        void SetOption(Database database, DatabaseOption option)
        {
            var kind = option.OptionKind.ToString();
            void SetStore(string column, object value) => database.Execute($"UPDATE \"sys.database_query_store_options\" SET {column} = @0", value);
            switch (option)
            {
                case DatabaseOption contained when ContainedOptions.TryGetValue(kind, out var known):
                    if (!IsContained(database))
                        throw new SqlServerException($"The option '{known.Keyword}' can only be set on a contained database. Database '{database.Name}' is not contained.", 5069);
                    SetDatabase(database, known.Column, contained is OnOffDatabaseOption on ? on.OptionState == OptionState.On : contained is IdentifierDatabaseOption name ? name.Value.Value
                        : kind == "TwoDigitYearCutoff" ? int.Parse(((LiteralDatabaseOption)contained).Value.Value, CultureInfo.InvariantCulture) : (object)((LiteralDatabaseOption)contained).Value.Value);
                    break;
                case ChangeTrackingDatabaseOption tracking:
                    if (tracking.OptionState == OptionState.Off) Server.Master.Execute("DELETE FROM \"sys.change_tracking_databases\" WHERE database_id = @0", database.Id);
                    if (tracking.OptionState == OptionState.On)
                        Server.Master.Execute("INSERT INTO \"sys.change_tracking_databases\" SELECT @0, 1, 2, 3, 'DAYS', 0 WHERE NOT EXISTS (SELECT 1 FROM \"sys.change_tracking_databases\" WHERE database_id = @0)", database.Id);
                    if (tracking.OptionState != OptionState.Off && Server.Master.Scalar("SELECT 1 FROM \"sys.change_tracking_databases\" WHERE database_id = @0", database.Id) == null)
                        throw new SqlServerException($"Change tracking is not enabled on database '{database.Name}'.", 5069);
                    foreach (var detail in tracking.Details)
                        if (detail is AutoCleanupChangeTrackingOptionDetail cleanup) Server.Master.Execute("UPDATE \"sys.change_tracking_databases\" SET is_auto_cleanup_on = @0 WHERE database_id = @1", cleanup.IsOn, database.Id);
                        else if (detail is ChangeRetentionChangeTrackingOptionDetail retention)
                            Server.Master.Execute("UPDATE \"sys.change_tracking_databases\" SET retention_period = @0, retention_period_units = @1, retention_period_units_desc = @2 WHERE database_id = @3",
                                int.Parse(retention.RetentionPeriod.Value, CultureInfo.InvariantCulture), (int)retention.Unit, retention.Unit.ToString().ToUpperInvariant(), database.Id);
                    break;
                case FileStreamDatabaseOption fileStream:
                    if (fileStream.DirectoryName != null)
                        Server.Master.Execute("UPDATE \"sys.database_filestream_options\" SET directory_name = @0 WHERE database_id = @1", fileStream.DirectoryName is NullLiteral ? null : fileStream.DirectoryName.Value, database.Id);
                    if (fileStream.NonTransactedAccess is NonTransactedFileStreamAccess access)
                        Server.Master.Execute("UPDATE \"sys.database_filestream_options\" SET non_transacted_access = @0, non_transacted_access_desc = @1 WHERE database_id = @2", (int)access, new[] { "OFF", "READ_ONLY", "FULL" }[(int)access], database.Id);
                    break;
                case QueryStoreDatabaseOption store:
                    var state = store.OptionState == OptionState.NotSet ? -1 : store.OptionState == OptionState.On ? 2 : 0;
                    foreach (var storeOption in store.Options)
                        switch (storeOption)
                        {
                            case QueryStoreDesiredStateOption desired: state = (int)desired.Value; break;
                            case QueryStoreDataFlushIntervalOption flush: SetStore("flush_interval_seconds", long.Parse(flush.FlushInterval.Value, CultureInfo.InvariantCulture)); break;
                            case QueryStoreIntervalLengthOption interval: SetStore("interval_length_minutes", long.Parse(interval.StatsIntervalLength.Value, CultureInfo.InvariantCulture)); break;
                            case QueryStoreMaxStorageSizeOption size: SetStore("max_storage_size_mb", long.Parse(size.MaxQdsSize.Value, CultureInfo.InvariantCulture)); break;
                            case QueryStoreTimeCleanupPolicyOption stale: SetStore("stale_query_threshold_days", long.Parse(stale.StaleQueryThreshold.Value, CultureInfo.InvariantCulture)); break;
                            case QueryStoreMaxPlansPerQueryOption plans: SetStore("max_plans_per_query", long.Parse(plans.MaxPlansPerQuery.Value, CultureInfo.InvariantCulture)); break;
                            case QueryStoreCapturePolicyOption capture:
                                SetStore("query_capture_mode", capture.Value == QueryStoreCapturePolicyOptionKind.ALL ? 1 : capture.Value == QueryStoreCapturePolicyOptionKind.AUTO ? 2 : 3);
                                SetStore("query_capture_mode_desc", capture.Value.ToString());
                                break;
                            case QueryStoreSizeCleanupPolicyOption cleanup: SetStore("size_based_cleanup_mode", (int)cleanup.Value); SetStore("size_based_cleanup_mode_desc", cleanup.Value.ToString()); break;
                            // SQL Server accepts Query Store options this switch does not list. In
                            // this stub they throw instead of being recorded.
                            default: throw new SqlServerException($"The Query Store option {storeOption.OptionKind} is not supported by the stand-in SQL Server.");
                        }
                    if (state < 0) break;
                    foreach (var column in new[] { "desired_state", "actual_state" }) { SetStore(column, state); SetStore(column + "_desc", new[] { "OFF", "READ_ONLY", "READ_WRITE" }[state]); }
                    SetDatabase(database, "is_query_store_on", state != 0);
                    break;
                case OnOffDatabaseOption onOff when kind == "AllowSnapshotIsolation":
                    SetDatabase(database, "snapshot_isolation_state", onOff.OptionState == OptionState.On ? 1 : 0, "snapshot_isolation_state_desc", onOff.OptionState == OptionState.On ? "ON" : "OFF");
                    break;
                case OnOffDatabaseOption onOff when OnOffOptions.ContainsKey(kind): SetDatabase(database, OnOffOptions[kind], onOff.OptionState == OptionState.On); break;
                case RecoveryDatabaseOption recovery:
                    var model = recovery.Value == RecoveryDatabaseOptionKind.Simple ? 3 : recovery.Value == RecoveryDatabaseOptionKind.BulkLogged ? 2 : 1;
                    SetDatabase(database, "recovery_model", model, "recovery_model_desc", new[] { "", "FULL", "BULK_LOGGED", "SIMPLE" }[model]);
                    break;
                case PageVerifyDatabaseOption verify:
                    var code = verify.Value == PageVerifyDatabaseOptionKind.Checksum ? 2 : verify.Value == PageVerifyDatabaseOptionKind.TornPageDetection ? 1 : 0;
                    SetDatabase(database, "page_verify_option", code, "page_verify_option_desc", new[] { "NONE", "TORN_PAGE_DETECTION", "CHECKSUM" }[code]);
                    break;
                case ParameterizationDatabaseOption parameterization: SetDatabase(database, "is_parameterization_forced", !parameterization.IsSimple); break;
                case CursorDefaultDatabaseOption cursor: SetDatabase(database, "is_local_cursor_default", cursor.IsLocal); break;
                case LiteralDatabaseOption literal when kind == "CompatibilityLevel": SetDatabase(database, "compatibility_level", int.Parse(literal.Value.Value, CultureInfo.InvariantCulture)); break;
                case TargetRecoveryTimeDatabaseOption target:
                    var seconds = int.Parse(target.RecoveryTime.Value, CultureInfo.InvariantCulture) * (target.Unit == TimeUnit.Minutes ? 60 : 1);
                    SetDatabase(database, "target_recovery_time_in_seconds", seconds);
                    break;
                case DelayedDurabilityDatabaseOption durability:
                    SetDatabase(database, "delayed_durability", (int)durability.Value, "delayed_durability_desc", durability.Value.ToString().ToUpperInvariant());
                    break;
                case ContainmentDatabaseOption containment: SetContainment(database, containment.Value == ContainmentOptionKind.Partial); break;
                default:
                    switch (kind)
                    {
                        case "SingleUser": SetDatabase(database, "user_access", 1, "user_access_desc", "SINGLE_USER"); break;
                        case "RestrictedUser": SetDatabase(database, "user_access", 2, "user_access_desc", "RESTRICTED_USER"); break;
                        case "MultiUser": SetDatabase(database, "user_access", 0, "user_access_desc", "MULTI_USER"); break;
                        case "ReadOnly": case "ReadWrite": SetDatabase(database, "is_read_only", kind == "ReadOnly"); break;
                        case "Online": case "Offline": SetDatabase(database, "state", kind == "Online" ? 0 : 6, "state_desc", kind.ToUpperInvariant()); break;
                        case "EnableBroker": case "DisableBroker": case "NewBroker": SetDatabase(database, "is_broker_enabled", kind != "DisableBroker"); break;
                        // SQL Server shows CATALOG_COLLATION and ACCELERATED_DATABASE_RECOVERY in
                        // sys.databases columns. This stub accepts these options but leaves its
                        // catalog unchanged.
                        case "CatalogCollation": case "AutomaticTuning": case "AcceleratedDatabaseRecovery": case "VarDecimalStorageFormat":
                        case "Edition": case "MaxSize": case "ServiceObjective":
                            break; // accepted, not recorded by the stand-in's catalog
                        // Any other option kind throws here, including options SQL Server accepts.
                        default: throw new SqlServerException($"The database option {kind} is not supported by the stand-in SQL Server.");
                    }
                    break;
            }
        }

        void AlterDatabase(AlterDatabaseStatement alter)
        {
            var database = alter.UseCurrent || alter.DatabaseName == null ? Db : Server.Database(alter.DatabaseName.Value);
            switch (alter)
            {
                case AlterDatabaseSetStatement set: foreach (var option in set.Options) SetOption(database, option); break;
                case AlterDatabaseModifyNameStatement rename: Server.RenameDatabase(database.Name, rename.NewDatabaseName.Value); break;
                case AlterDatabaseCollateStatement collate: SetDatabase(database, "collation_name", collate.Collation.Value); break;
                case AlterDatabaseAddFileGroupStatement group: AddFileGroup(database, group.FileGroup.Value, group.ContainsFileStream, group.ContainsMemoryOptimizedData, false); break;
                case AlterDatabaseAddFileStatement add:
                    var dataSpace = add.IsLog ? 0L : add.FileGroup == null ? Convert.ToInt64(database.Scalar("SELECT data_space_id FROM \"sys.data_spaces$\" WHERE is_default = 1"))
                        : database.Scalar("SELECT data_space_id FROM \"sys.data_spaces$\" WHERE name = @0", add.FileGroup.Value) is object id ? Convert.ToInt64(id)
                        : throw new SqlServerException($"User-defined filegroup \"{add.FileGroup.Value}\" does not exist in database \"{database.Name}\".", 1921);
                    var type = add.IsLog ? 1 : (string)database.Scalar("SELECT type FROM \"sys.data_spaces$\" WHERE data_space_id = @0", dataSpace) == "FG" ? 0 : 2;
                    foreach (var file in add.FileDeclarations)
                        AddFile(database, Convert.ToInt32(database.Scalar("SELECT max(file_id) + 1 FROM \"sys.database_files\"")), type, dataSpace, file, null);
                    break;
                case AlterDatabaseModifyFileStatement modify:
                    var options = modify.FileDeclaration.Options;
                    var fileName = options.OfType<NameFileDeclarationOption>().First(o => !o.IsNewName).LogicalFileName.Value;
                    if (database.Scalar("SELECT 1 FROM \"sys.database_files\" WHERE name = @0", fileName) == null)
                        throw new SqlServerException($"The file '{fileName}' does not exist in database '{database.Name}'.", 5041);
                    void SetFile(string column, object value)
                    {
                        database.Execute($"UPDATE \"sys.database_files\" SET {column} = @0 WHERE name = @1", value, fileName);
                        Server.Master.Execute($"UPDATE \"sys.master_files\" SET {column} = @0 WHERE name = @1 AND database_id = @2", value, fileName, database.Id);
                    }
                    foreach (var option in options)
                        switch (option)
                        {
                            case SizeFileDeclarationOption size:
                                var pages = Pages(size.Size, size.Units);
                                // A size equal to the current size passes this check and is
                                // written back. SQL Server refuses an equal size with error 5039
                                // as well.
                                if (pages < Convert.ToInt32(database.Scalar("SELECT size FROM \"sys.database_files\" WHERE name = @0", fileName)))
                                    throw new SqlServerException("MODIFY FILE failed. Specified size is less than or equal to current size.", 5039);
                                SetFile("size", pages);
                                break;
                            case MaxSizeFileDeclarationOption maxSize: SetFile("max_size", maxSize.Unlimited ? -1 : Pages(maxSize.MaxSize, maxSize.Units)); break;
                            case FileGrowthFileDeclarationOption growth:
                                SetFile("is_percent_growth", growth.Units == MemoryUnit.Percent);
                                SetFile("growth", growth.Units == MemoryUnit.Percent ? int.Parse(growth.GrowthIncrement.Value, CultureInfo.InvariantCulture) : Pages(growth.GrowthIncrement, growth.Units));
                                break;
                            case FileNameFileDeclarationOption physical: SetFile("physical_name", physical.OSFileName.Value); break;
                            case NameFileDeclarationOption rename when rename.IsNewName: SetFile("name", rename.LogicalFileName.Value); fileName = rename.LogicalFileName.Value; break;
                        }
                    break;
                case AlterDatabaseModifyFileGroupStatement group:
                    var groupId = database.Scalar("SELECT data_space_id FROM \"sys.data_spaces$\" WHERE name = @0", group.FileGroup.Value)
                        ?? throw new SqlServerException($"The filegroup '{group.FileGroup.Value}' does not exist in database '{database.Name}'.", 5042);
                    if (group.MakeDefault) database.Execute("UPDATE \"sys.data_spaces$\" SET is_default = (data_space_id = @0)", groupId);
                    if (group.NewFileGroupName != null) database.Execute("UPDATE \"sys.data_spaces$\" SET name = @0 WHERE data_space_id = @1", group.NewFileGroupName.Value, groupId);
                    if (group.UpdatabilityOption == ModifyFileGroupOption.ReadOnly || group.UpdatabilityOption == ModifyFileGroupOption.ReadOnlyOld || group.UpdatabilityOption == ModifyFileGroupOption.ReadWrite || group.UpdatabilityOption == ModifyFileGroupOption.ReadWriteOld)
                        database.Execute("UPDATE \"sys.data_spaces$\" SET is_read_only = @0 WHERE data_space_id = @1", group.UpdatabilityOption.ToString().StartsWith("ReadOnly"), groupId);
                    if (group.UpdatabilityOption == ModifyFileGroupOption.AutogrowAllFiles || group.UpdatabilityOption == ModifyFileGroupOption.AutogrowSingleFile)
                        database.Execute("UPDATE \"sys.data_spaces$\" SET is_autogrow_all_files = @0 WHERE data_space_id = @1", group.UpdatabilityOption == ModifyFileGroupOption.AutogrowAllFiles, groupId);
                    break;
                case AlterDatabaseRemoveFileStatement remove:
                    // SQL Server refuses to remove the primary data file. This stub deletes any
                    // named file row, the primary one included.
                    if (database.Execute("DELETE FROM \"sys.database_files\" WHERE name = @0", remove.File.Value) == 0)
                        throw new SqlServerException($"The file '{remove.File.Value}' does not exist in database '{database.Name}'.", 5041);
                    Server.Master.Execute("DELETE FROM \"sys.master_files\" WHERE name = @0 AND database_id = @1", remove.File.Value, database.Id);
                    break;
                case AlterDatabaseRemoveFileGroupStatement remove:
                    if (database.Scalar("SELECT 1 FROM \"sys.database_files\" f JOIN \"sys.data_spaces$\" d ON d.data_space_id = f.data_space_id WHERE d.name = @0", remove.FileGroup.Value) != null)
                        throw new SqlServerException($"The filegroup '{remove.FileGroup.Value}' cannot be removed because it is not empty.", 5042);
                    // When the name is PRIMARY or no filegroup has it, this DELETE matches no row
                    // and nothing is raised. SQL Server raises an error in both cases.
                    database.Execute("DELETE FROM \"sys.data_spaces$\" WHERE name = @0 AND data_space_id > 1", remove.FileGroup.Value);
                    break;
                default: throw new SqlServerException($"The statement {alter.GetType().Name} is not supported by the stand-in SQL Server.");
            }
        }

        // ALTER DATABASE SCOPED CONFIGURATION [FOR SECONDARY] SET: the current database's value (for secondary: NULL is PRIMARY).
        void SetScopedConfiguration(AlterDatabaseScopedConfigurationSetStatement set)
        {
            var name = ScopedConfigurations.TryGetValue(set.Option.OptionKind.ToString(), out var known) ? known
                : throw new SqlServerException($"The database scoped configuration {set.Option.OptionKind} is not supported by the stand-in SQL Server.");
            var value = set.Option is MaxDopConfigurationOption maxdop ? (maxdop.Primary ? null : (object)int.Parse(maxdop.Value.Value, CultureInfo.InvariantCulture))
                : ((OnOffPrimaryConfigurationOption)set.Option).OptionState is var state && state == DatabaseConfigurationOptionState.Primary ? null : (object)(state == DatabaseConfigurationOptionState.On ? 1 : 0);
            Db.Execute($"UPDATE \"sys.database_scoped_configurations\" SET {(set.Secondary ? "value_for_secondary" : "value")} = @0 WHERE name = @1", value, name);
        }
    }
}
