// Stand-in for SQL Server (no server can run here): the catalog views of a database, kept as SQLite tables
// ("sys.objects$" and friends hold the rows) and SQLite views with SQL Server's documented column names.
using System.Collections.Generic;
using System.Linq;

namespace SqlServerStandIn
{
    static class Catalog
    {
        /// <summary>
        /// Views built on these columns add fixed values for what the stub does not track.
        /// sys.tables reports every table as non-temporal, not replicated, not tracked by change
        /// data capture and not external. sys.views and sys.procedures likewise fix their
        /// replication and similar flags at 0, whatever the object.
        /// </summary>
        const string ObjectColumns = "name, object_id, principal_id, schema_id, parent_object_id, type, type_desc, create_date, modify_date, is_ms_shipped, is_published, is_schema_published";
        const string ColumnColumns = "object_id, name, column_id, system_type_id, user_type_id, max_length, precision, scale, collation_name, is_nullable, is_ansi_padded, is_rowguidcol, is_identity, is_computed, is_filestream, is_replicated, is_non_sql_subscribed, is_merge_published, is_dts_replicated, is_xml_document, xml_collection_id, default_object_id, rule_object_id, is_sparse, is_column_set, generated_always_type, generated_always_type_desc, is_hidden, is_masked";
        const string IndexColumns = "object_id, name, index_id, type, type_desc, is_unique, data_space_id, ignore_dup_key, is_primary_key, is_unique_constraint, fill_factor, is_padded, is_disabled, is_hypothetical, allow_row_locks, allow_page_locks, has_filter, filter_definition, compression_delay, suppress_dup_key_messages, auto_created";

        static readonly string[] DatabaseTables =
        {
            "sys.schemas: name nvarchar(128), schema_id int, principal_id int",
            "sys.objects$: name nvarchar(128), object_id int, principal_id int, schema_id int, parent_object_id int, type char(2), type_desc nvarchar(60), create_date datetime, modify_date datetime, is_ms_shipped bit, is_published bit, is_schema_published bit, " +
                "parent_column_id int, definition nvarchar(4000), is_disabled bit, is_not_trusted bit, is_system_named bit, unique_index_id int, referenced_object_id int, key_index_id int, " +
                "delete_referential_action tinyint, update_referential_action tinyint, is_not_for_replication bit, is_instead_of_trigger bit, lob_data_space_id int, filestream_data_space_id int, " +
                "is_memory_optimized bit, durability tinyint, lock_escalation tinyint, max_column_id_used int, with_check_option bit",
            "sys.columns$: " + "object_id int, name nvarchar(128), column_id int, system_type_id tinyint, user_type_id int, max_length smallint, precision tinyint, scale tinyint, collation_name nvarchar(128), is_nullable bit, is_ansi_padded bit, is_rowguidcol bit, is_identity bit, is_computed bit, is_filestream bit, is_replicated bit, is_non_sql_subscribed bit, is_merge_published bit, is_dts_replicated bit, is_xml_document bit, xml_collection_id int, default_object_id int, rule_object_id int, is_sparse bit, is_column_set bit, generated_always_type tinyint, generated_always_type_desc nvarchar(60), is_hidden bit, is_masked bit, " +
                "seed_value bigint, increment_value bigint, last_value bigint, definition nvarchar(4000), is_persisted bit",
            "sys.types: name nvarchar(128), system_type_id tinyint, user_type_id int, schema_id int, principal_id int, max_length smallint, precision tinyint, scale tinyint, collation_name nvarchar(128), is_nullable bit, is_user_defined bit, is_assembly_type bit, default_object_id int, rule_object_id int, is_table_type bit",
            "sys.indexes$: object_id int, name nvarchar(128), index_id int, type tinyint, type_desc nvarchar(60), is_unique bit, data_space_id int, ignore_dup_key bit, is_primary_key bit, is_unique_constraint bit, fill_factor tinyint, is_padded bit, is_disabled bit, is_hypothetical bit, allow_row_locks bit, allow_page_locks bit, has_filter bit, filter_definition nvarchar(4000), compression_delay int, suppress_dup_key_messages bit, auto_created bit, " +
                "data_compression tinyint, using_xml_index_id int, secondary_type char(1), secondary_type_desc nvarchar(60), xml_index_type tinyint, xml_index_type_description nvarchar(60), spatial_index_type tinyint, spatial_index_type_desc nvarchar(60), tessellation_scheme nvarchar(60)",
            "sys.index_columns: object_id int, index_id int, index_column_id int, column_id int, key_ordinal tinyint, partition_ordinal tinyint, is_descending_key bit, is_included_column bit, column_store_order_ordinal tinyint",
            "sys.foreign_key_columns: constraint_object_id int, constraint_column_id int, parent_object_id int, parent_column_id int, referenced_object_id int, referenced_column_id int",
            "sys.sql_expression_dependencies: referencing_id int, referencing_minor_id int, referencing_class tinyint, referencing_class_desc nvarchar(60), is_schema_bound_reference bit, referenced_class tinyint, referenced_class_desc nvarchar(60), referenced_server_name nvarchar(128), referenced_database_name nvarchar(128), referenced_schema_name nvarchar(128), referenced_entity_name nvarchar(128), referenced_id int, referenced_minor_id int, is_caller_dependent bit, is_ambiguous bit",
            "sys.sequences$: object_id int, start_value sql_variant, increment sql_variant, minimum_value sql_variant, maximum_value sql_variant, is_cycling bit, is_cached bit, cache_size int, system_type_id tinyint, user_type_id int, precision tinyint, scale tinyint, current_value sql_variant, is_exhausted bit",
            "sys.trigger_events: object_id int, type int, type_desc nvarchar(60), is_first bit, is_last bit, event_group_type int, event_group_type_desc nvarchar(60), is_trigger_event bit",
            "sys.partition_schemes: name nvarchar(128), data_space_id int, type char(2), type_desc nvarchar(60), is_default bit, is_system bit, function_id int",
            "sys.partition_functions: name nvarchar(128), function_id int, type char(2), type_desc nvarchar(60), fanout int, boundary_value_on_right bit, is_system bit, create_date datetime, modify_date datetime",
            "sys.fulltext_indexes: object_id int, unique_index_id int, fulltext_catalog_id int, is_enabled bit, change_tracking_state char(1), change_tracking_state_desc nvarchar(60), has_crawl_completed bit, crawl_type char(1), crawl_type_desc nvarchar(60), data_space_id int, property_list_id int, stoplist_id int",
            "sys.stats: object_id int, name nvarchar(128), stats_id int, auto_created bit, user_created bit, no_recompute bit, has_filter bit, filter_definition nvarchar(4000), is_temporary bit, is_incremental bit, has_persisted_sample bit, stats_generation_method int, stats_generation_method_desc nvarchar(80), auto_drop bit",
            "sys.stats_columns: object_id int, stats_id int, stats_column_id int, column_id int",
            "sys.sql_modules: object_id int, definition nvarchar(4000), uses_ansi_nulls bit, uses_quoted_identifier bit, is_schema_bound bit, uses_database_collation bit, is_recompiled bit, null_on_null_input bit, execute_as_principal_id int, uses_native_compilation bit",
            "sys.extended_properties: class tinyint, class_desc nvarchar(60), major_id int, minor_id int, name nvarchar(128), value sql_variant",
            "sys.data_spaces$: name nvarchar(128), data_space_id int, type char(2), type_desc nvarchar(60), is_default bit, is_system bit, filegroup_guid uniqueidentifier, log_filegroup_id int, is_read_only bit, is_autogrow_all_files bit",
            "sys.database_files: file_id int, file_guid uniqueidentifier, type tinyint, type_desc nvarchar(60), data_space_id int, name nvarchar(128), physical_name nvarchar(260), state tinyint, state_desc nvarchar(60), size int, max_size int, growth int, is_media_read_only bit, is_read_only bit, is_sparse bit, is_percent_growth bit, is_name_reserved bit",
            "sys.partitions: partition_id bigint, object_id int, index_id int, partition_number int, hobt_id bigint, rows bigint, filestream_filegroup_id smallint, data_compression tinyint, data_compression_desc nvarchar(60)",
            "sys.database_principals: name nvarchar(128), principal_id int, type char(1), type_desc nvarchar(60), default_schema_name nvarchar(128), create_date datetime, modify_date datetime, owning_principal_id int, is_fixed_role bit",
            "sys.database_query_store_options: desired_state smallint, desired_state_desc nvarchar(60), actual_state smallint, actual_state_desc nvarchar(60), readonly_reason int, current_storage_size_mb bigint, flush_interval_seconds bigint, interval_length_minutes bigint, max_storage_size_mb bigint, stale_query_threshold_days bigint, max_plans_per_query bigint, query_capture_mode smallint, query_capture_mode_desc nvarchar(60), size_based_cleanup_mode smallint, size_based_cleanup_mode_desc nvarchar(60)",
            "sys.database_scoped_configurations: configuration_id int, name nvarchar(60), value sql_variant, value_for_secondary sql_variant",
        };

        static readonly string[] MasterTables =
        {
            "sys.databases: name nvarchar(128), database_id int, source_database_id int, owner_sid varbinary(85), create_date datetime, compatibility_level tinyint, collation_name nvarchar(128), user_access tinyint, user_access_desc nvarchar(60), is_read_only bit, is_auto_close_on bit, is_auto_shrink_on bit, state tinyint, state_desc nvarchar(60), is_in_standby bit, is_cleanly_shutdown bit, is_supplemental_logging_enabled bit, snapshot_isolation_state tinyint, snapshot_isolation_state_desc nvarchar(60), is_read_committed_snapshot_on bit, recovery_model tinyint, recovery_model_desc nvarchar(60), page_verify_option tinyint, page_verify_option_desc nvarchar(60), " +
                "is_auto_create_stats_on bit, is_auto_create_stats_incremental_on bit, is_auto_update_stats_on bit, is_auto_update_stats_async_on bit, is_ansi_null_default_on bit, is_ansi_nulls_on bit, is_ansi_padding_on bit, is_ansi_warnings_on bit, is_arithabort_on bit, is_concat_null_yields_null_on bit, is_numeric_roundabort_on bit, is_quoted_identifier_on bit, is_recursive_triggers_on bit, is_cursor_close_on_commit_on bit, is_local_cursor_default bit, is_fulltext_enabled bit, is_trustworthy_on bit, is_db_chaining_on bit, is_parameterization_forced bit, is_master_key_encrypted_by_server bit, is_query_store_on bit, is_published bit, is_subscribed bit, is_merge_published bit, is_distributor bit, is_sync_with_backup bit, service_broker_guid uniqueidentifier, is_broker_enabled bit, log_reuse_wait tinyint, log_reuse_wait_desc nvarchar(60), is_date_correlation_on bit, is_cdc_enabled bit, is_encrypted bit, is_honor_broker_priority_on bit, containment tinyint, containment_desc nvarchar(60), target_recovery_time_in_seconds int, delayed_durability int, delayed_durability_desc nvarchar(60), is_memory_optimized_elevate_to_snapshot_on bit, is_mixed_page_allocation_on bit, is_temporal_history_retention_enabled bit, " +
                "default_language_name nvarchar(128), default_fulltext_language_name nvarchar(128), is_nested_triggers_on bit, is_transform_noise_words_on bit, two_digit_year_cutoff smallint",
            "sys.master_files: database_id int, file_id int, file_guid uniqueidentifier, type tinyint, type_desc nvarchar(60), data_space_id int, name nvarchar(128), physical_name nvarchar(260), state tinyint, state_desc nvarchar(60), size int, max_size int, growth int, is_media_read_only bit, is_read_only bit, is_sparse bit, is_percent_growth bit, is_name_reserved bit",
            "sys.server_principals: name nvarchar(128), principal_id int, sid varbinary(85), type char(1), type_desc nvarchar(60), is_disabled bit, create_date datetime, modify_date datetime, default_database_name nvarchar(128), default_language_name nvarchar(128), credential_id int, owning_principal_id int, is_fixed_role bit",
            "sys.change_tracking_databases: database_id int, is_auto_cleanup_on bit, retention_period int, retention_period_units tinyint, retention_period_units_desc nvarchar(60), max_cleanup_version bigint",
            "sys.database_filestream_options: database_id int, directory_name nvarchar(255), non_transacted_access tinyint, non_transacted_access_desc nvarchar(60)",
        };

        public static readonly HashSet<string> ServerViews = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
            { "sys.databases", "sys.master_files", "sys.server_principals", "sys.change_tracking_databases", "sys.database_filestream_options" };

        /// <summary>
        /// Some views give less than SQL Server's. sys.all_objects and sys.all_columns hold no
        /// system objects or columns. sys.syslanguages has only langid, name and alias.
        /// INFORMATION_SCHEMA.SCHEMATA names dbo as owner of every schema, where SQL Server gives
        /// each schema's own owner. sys.dm_db_index_usage_stats reports zero use and no last-use
        /// times for every index, where SQL Server counts real seeks, scans, lookups and updates.
        /// sys.dm_db_partition_stats counts pages as rows / 100 + 1 in integer division: 250 rows
        /// show 3 pages, an empty partition 1.
        /// </summary>
        static readonly Dictionary<string, string> Views = new Dictionary<string, string>
        {
            // A database's DDL triggers are kept in no schema (schema_id 0): sys.triggers lists them, sys.objects does not.
            ["sys.objects"] = $"SELECT {ObjectColumns} FROM \"sys.objects$\" WHERE schema_id <> 0",
            // The server's languages: a few of SQL Server's.
            ["sys.syslanguages"] = "SELECT 0 AS langid, 'us_english' AS name, 'English' AS alias UNION ALL SELECT 1, 'Deutsch', 'German' UNION ALL SELECT 2, 'Français', 'French' UNION ALL SELECT 23, 'British', 'British English'",
            ["sys.all_objects"] = $"SELECT {ObjectColumns} FROM \"sys.objects$\" WHERE schema_id <> 0",
            ["sys.synonyms"] = $"SELECT {ObjectColumns}, definition AS base_object_name FROM \"sys.objects$\" WHERE type = 'SN'",
            ["sys.sequences"] = "SELECT o.name, o.object_id, o.principal_id, o.schema_id, o.parent_object_id, o.type, o.type_desc, o.create_date, o.modify_date, o.is_ms_shipped, o.is_published, o.is_schema_published, " +
                "q.start_value, q.increment, q.minimum_value, q.maximum_value, q.is_cycling, q.is_cached, q.cache_size, q.system_type_id, q.user_type_id, q.precision, q.scale, q.current_value, q.is_exhausted " +
                "FROM \"sys.objects$\" o JOIN \"sys.sequences$\" q ON q.object_id = o.object_id",
            ["sys.tables"] = $"SELECT {ObjectColumns}, lob_data_space_id, filestream_data_space_id, max_column_id_used, 0 AS lock_on_bulk_load, 1 AS uses_ansi_nulls, 0 AS is_replicated, 0 AS has_replication_filter, 0 AS is_merge_published, 0 AS is_sync_tran_subscribed, 0 AS has_unchecked_assembly_data, 0 AS text_in_row_limit, 0 AS large_value_types_out_of_row, 0 AS is_tracked_by_cdc, lock_escalation, CASE lock_escalation WHEN 1 THEN 'DISABLE' WHEN 2 THEN 'AUTO' ELSE 'TABLE' END AS lock_escalation_desc, 0 AS is_filetable, is_memory_optimized, durability, CASE durability WHEN 1 THEN 'SCHEMA_ONLY' ELSE 'SCHEMA_AND_DATA' END AS durability_desc, 0 AS temporal_type, 'NON_TEMPORAL_TABLE' AS temporal_type_desc, NULL AS history_table_id, 0 AS is_remote_data_archive_enabled, 0 AS is_external FROM \"sys.objects$\" WHERE type = 'U'",
            ["sys.views"] = $"SELECT {ObjectColumns}, 0 AS is_replicated, 0 AS has_replication_filter, 0 AS has_opaque_metadata, 0 AS has_unchecked_assembly_data, with_check_option, 0 AS is_date_correlation_view, 0 AS is_tracked_by_cdc FROM \"sys.objects$\" WHERE type = 'V'",
            ["sys.procedures"] = $"SELECT {ObjectColumns}, 0 AS is_auto_executed, 0 AS is_execution_replicated, 0 AS is_repl_serializable_only, 0 AS skips_repl_constraints FROM \"sys.objects$\" WHERE type = 'P'",
            ["INFORMATION_SCHEMA.SCHEMATA"] = "SELECT TSQL_DB_NAME() AS CATALOG_NAME, name AS SCHEMA_NAME, 'dbo' AS SCHEMA_OWNER, NULL AS DEFAULT_CHARACTER_SET_CATALOG, NULL AS DEFAULT_CHARACTER_SET_SCHEMA, 'iso_1' AS DEFAULT_CHARACTER_SET_NAME FROM \"sys.schemas\"",
            ["INFORMATION_SCHEMA.TABLES"] = "SELECT TSQL_DB_NAME() AS TABLE_CATALOG, s.name AS TABLE_SCHEMA, o.name AS TABLE_NAME, CASE o.type WHEN 'U' THEN 'BASE TABLE' ELSE 'VIEW' END AS TABLE_TYPE FROM \"sys.objects$\" o JOIN \"sys.schemas\" s ON s.schema_id = o.schema_id WHERE o.type IN ('U', 'V')",
            ["INFORMATION_SCHEMA.VIEWS"] = "SELECT TSQL_DB_NAME() AS TABLE_CATALOG, s.name AS TABLE_SCHEMA, o.name AS TABLE_NAME, m.definition AS VIEW_DEFINITION, CASE o.with_check_option WHEN 1 THEN 'CASCADE' ELSE 'NONE' END AS CHECK_OPTION, 'NO' AS IS_UPDATABLE FROM \"sys.objects$\" o JOIN \"sys.schemas\" s ON s.schema_id = o.schema_id LEFT JOIN \"sys.sql_modules\" m ON m.object_id = o.object_id WHERE o.type = 'V'",
            ["INFORMATION_SCHEMA.COLUMNS"] = "SELECT TSQL_DB_NAME() AS TABLE_CATALOG, s.name AS TABLE_SCHEMA, o.name AS TABLE_NAME, c.name AS COLUMN_NAME, c.column_id AS ORDINAL_POSITION, d.definition AS COLUMN_DEFAULT, CASE c.is_nullable WHEN 1 THEN 'YES' ELSE 'NO' END AS IS_NULLABLE, t.name AS DATA_TYPE, " +
                "CASE WHEN t.name IN ('nchar', 'nvarchar') AND c.max_length > 0 THEN c.max_length / 2 WHEN t.name IN ('char', 'varchar', 'binary', 'varbinary', 'nchar', 'nvarchar') THEN c.max_length END AS CHARACTER_MAXIMUM_LENGTH, " +
                "CASE WHEN t.name IN ('tinyint', 'smallint', 'int', 'bigint', 'decimal', 'numeric', 'money', 'smallmoney', 'float', 'real') THEN c.precision END AS NUMERIC_PRECISION, CASE WHEN t.name IN ('tinyint', 'smallint', 'int', 'bigint', 'decimal', 'numeric', 'money', 'smallmoney') THEN c.scale END AS NUMERIC_SCALE, c.collation_name AS COLLATION_NAME " +
                "FROM \"sys.columns$\" c JOIN \"sys.objects$\" o ON o.object_id = c.object_id JOIN \"sys.schemas\" s ON s.schema_id = o.schema_id JOIN \"sys.types\" t ON t.user_type_id = c.user_type_id LEFT JOIN \"sys.objects$\" d ON d.object_id = c.default_object_id WHERE o.type IN ('U', 'V')",
            ["INFORMATION_SCHEMA.TABLE_CONSTRAINTS"] = "SELECT TSQL_DB_NAME() AS CONSTRAINT_CATALOG, s.name AS CONSTRAINT_SCHEMA, o.name AS CONSTRAINT_NAME, TSQL_DB_NAME() AS TABLE_CATALOG, s.name AS TABLE_SCHEMA, p.name AS TABLE_NAME, CASE o.type WHEN 'PK' THEN 'PRIMARY KEY' WHEN 'UQ' THEN 'UNIQUE' WHEN 'F' THEN 'FOREIGN KEY' ELSE 'CHECK' END AS CONSTRAINT_TYPE, 'NO' AS IS_DEFERRABLE, 'NO' AS INITIALLY_DEFERRED " +
                "FROM \"sys.objects$\" o JOIN \"sys.objects$\" p ON p.object_id = o.parent_object_id JOIN \"sys.schemas\" s ON s.schema_id = o.schema_id WHERE o.type IN ('PK', 'UQ', 'F', 'C')",
            ["sys.key_constraints"] = $"SELECT {ObjectColumns}, unique_index_id, is_system_named, 1 AS is_enforced FROM \"sys.objects$\" WHERE type IN ('PK', 'UQ')",
            ["sys.check_constraints"] = $"SELECT {ObjectColumns}, is_disabled, is_not_for_replication, is_not_trusted, parent_column_id, definition, 1 AS uses_database_collation, is_system_named FROM \"sys.objects$\" WHERE type = 'C'",
            ["sys.default_constraints"] = $"SELECT {ObjectColumns}, parent_column_id, definition, is_system_named FROM \"sys.objects$\" WHERE type = 'D'",
            ["sys.foreign_keys"] = $"SELECT {ObjectColumns}, referenced_object_id, key_index_id, is_disabled, is_not_for_replication, is_not_trusted, delete_referential_action, CASE delete_referential_action WHEN 1 THEN 'CASCADE' WHEN 2 THEN 'SET_NULL' WHEN 3 THEN 'SET_DEFAULT' ELSE 'NO_ACTION' END AS delete_referential_action_desc, update_referential_action, CASE update_referential_action WHEN 1 THEN 'CASCADE' WHEN 2 THEN 'SET_NULL' WHEN 3 THEN 'SET_DEFAULT' ELSE 'NO_ACTION' END AS update_referential_action_desc, is_system_named FROM \"sys.objects$\" WHERE type = 'F'",
            ["sys.triggers"] = "SELECT name, object_id, CASE parent_object_id WHEN 0 THEN 0 ELSE 1 END AS parent_class, CASE parent_object_id WHEN 0 THEN 'DATABASE' ELSE 'OBJECT_OR_COLUMN' END AS parent_class_desc, parent_object_id AS parent_id, type, type_desc, create_date, modify_date, is_ms_shipped, is_disabled, is_not_for_replication, is_instead_of_trigger FROM \"sys.objects$\" WHERE type = 'TR'",
            ["lookup$objects"] = "SELECT object_id AS lookup_object_id, name AS lookup_object_name, schema_id AS lookup_object_schema_id, type AS lookup_type, is_ms_shipped AS lookup_is_ms_shipped, is_disabled AS lookup_is_disabled, is_not_trusted AS lookup_is_not_trusted, parent_object_id AS lookup_parent_object_id, is_instead_of_trigger AS lookup_is_instead_of_trigger, definition AS lookup_definition FROM \"sys.objects$\"",
            ["lookup$modules"] = "SELECT object_id AS lookup_module_object_id, definition AS lookup_module_definition FROM \"sys.sql_modules\"",
            ["lookup$schemas"] = "SELECT schema_id AS lookup_schema_id, name AS lookup_schema_name FROM \"sys.schemas\"",
            ["lookup$stats"] = "SELECT object_id AS lookup_stats_object_id, stats_id AS lookup_stats_id FROM \"sys.stats\"",
            ["lookup$types"] = "SELECT user_type_id AS lookup_user_type_id, name AS lookup_type_name FROM \"sys.types\"",
            ["lookup$columns"] = "SELECT object_id AS lookup_column_object_id, column_id AS lookup_column_id, name AS lookup_column_name, is_nullable AS lookup_is_nullable, is_identity AS lookup_is_identity, is_computed AS lookup_is_computed, precision AS lookup_precision, scale AS lookup_scale, max_length AS lookup_max_length, system_type_id AS lookup_system_type_id, is_rowguidcol AS lookup_is_rowguidcol, seed_value AS lookup_seed_value, increment_value AS lookup_increment_value, last_value AS lookup_last_value FROM \"sys.columns$\"",
            ["sys.columns"] = $"SELECT {ColumnColumns} FROM \"sys.columns$\"",
            ["sys.all_columns"] = $"SELECT {ColumnColumns} FROM \"sys.columns$\"",
            ["sys.identity_columns"] = $"SELECT {ColumnColumns}, seed_value, increment_value, last_value, 0 AS is_not_for_replication FROM \"sys.columns$\" WHERE is_identity = 1",
            ["sys.computed_columns"] = $"SELECT {ColumnColumns}, definition, 1 AS uses_database_collation, is_persisted FROM \"sys.columns$\" WHERE is_computed = 1",
            ["sys.indexes"] = $"SELECT {IndexColumns} FROM \"sys.indexes$\"",
            ["sys.xml_indexes"] = $"SELECT {IndexColumns}, using_xml_index_id, secondary_type, secondary_type_desc, xml_index_type, xml_index_type_description FROM \"sys.indexes$\" WHERE type = 3",
            ["sys.spatial_indexes"] = $"SELECT {IndexColumns}, spatial_index_type, spatial_index_type_desc, tessellation_scheme, 0 AS no_recompute FROM \"sys.indexes$\" WHERE type = 4",
            ["sys.data_spaces"] = "SELECT name, data_space_id, type, type_desc, is_default, is_system FROM \"sys.data_spaces$\"",
            ["sys.filegroups"] = "SELECT name, data_space_id, type, type_desc, is_default, is_system, filegroup_guid, log_filegroup_id, is_read_only, is_autogrow_all_files FROM \"sys.data_spaces$\" WHERE type IN ('FG', 'FD', 'FX')",
            ["sys.dm_db_partition_stats"] = "SELECT partition_id, object_id, index_id, partition_number, rows / 100 + 1 AS in_row_data_page_count, 0 AS in_row_used_page_count, 0 AS in_row_reserved_page_count, 0 AS lob_used_page_count, 0 AS lob_reserved_page_count, 0 AS row_overflow_used_page_count, 0 AS row_overflow_reserved_page_count, rows / 100 + 1 AS used_page_count, rows / 100 + 1 AS reserved_page_count, rows AS row_count FROM \"sys.partitions\"",
            ["sys.dm_db_index_usage_stats"] = "SELECT TSQL_DB_ID() AS database_id, object_id, index_id, 0 AS user_seeks, 0 AS user_scans, 0 AS user_lookups, 0 AS user_updates, NULL AS last_user_seek, NULL AS last_user_scan, NULL AS last_user_lookup, NULL AS last_user_update, 0 AS system_seeks, 0 AS system_scans, 0 AS system_lookups, 0 AS system_updates, NULL AS last_system_seek, NULL AS last_system_scan, NULL AS last_system_lookup, NULL AS last_system_update FROM \"sys.indexes$\"",
        };

        // name, system_type_id, user_type_id, max_length, precision, scale, has collation
        public static readonly (string Name, int SystemTypeId, int UserTypeId, int MaxLength, int Precision, int Scale)[] Types =
        {
            ("image", 34, 34, 16, 0, 0), ("text", 35, 35, 16, 0, 0), ("uniqueidentifier", 36, 36, 16, 0, 0), ("date", 40, 40, 3, 10, 0),
            ("time", 41, 41, 5, 16, 7), ("datetime2", 42, 42, 8, 27, 7), ("datetimeoffset", 43, 43, 10, 34, 7), ("tinyint", 48, 48, 1, 3, 0),
            ("smallint", 52, 52, 2, 5, 0), ("int", 56, 56, 4, 10, 0), ("smalldatetime", 58, 58, 4, 16, 0), ("real", 59, 59, 4, 24, 0),
            ("money", 60, 60, 8, 19, 4), ("datetime", 61, 61, 8, 23, 3), ("float", 62, 62, 8, 53, 0), ("sql_variant", 98, 98, 8016, 0, 0),
            ("ntext", 99, 99, 16, 0, 0), ("bit", 104, 104, 1, 1, 0), ("decimal", 106, 106, 17, 38, 38), ("numeric", 108, 108, 17, 38, 38),
            ("smallmoney", 122, 122, 4, 10, 4), ("bigint", 127, 127, 8, 19, 0), ("hierarchyid", 240, 128, 892, 0, 0), ("geometry", 240, 129, -1, 0, 0),
            ("geography", 240, 130, -1, 0, 0), ("varbinary", 165, 165, 8000, 0, 0), ("varchar", 167, 167, 8000, 0, 0), ("binary", 173, 173, 8000, 0, 0),
            ("char", 175, 175, 8000, 0, 0), ("timestamp", 189, 189, 8, 0, 0), ("nvarchar", 231, 231, 8000, 0, 0), ("nchar", 239, 239, 8000, 0, 0),
            ("xml", 241, 241, -1, 0, 0), ("sysname", 231, 256, 256, 0, 0),
        };

        public static bool IsCharacterType(string type) => new[] { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname" }.Contains(type);

        static string CreateTable(string definition)
        {
            var colon = definition.IndexOf(':');
            // Every column whose type contains "char" gets NOCASE, so "type char(2)" becomes "type
            // char(2) COLLATE NOCASE". SQLite's NOCASE folds only ASCII letters. The
            // SQL_Latin1_General_CP1_CI_AS collation reported in sys.types also ignores the case
            // of accented letters, so comparisons such as 'É' = 'é' differ from SQL Server's.
            var columns = definition.Substring(colon + 1).Split(',').Select(c => c.Trim())
                .Select(c => c.Contains("char") ? c + " COLLATE NOCASE" : c);
            return $"CREATE TABLE \"{definition.Substring(0, colon)}\" ({string.Join(", ", columns)});";
        }

        /// <summary>
        /// Character types get a fixed SQL_Latin1_General_CP1_CI_AS collation rather than the
        /// database's own. The database gets only dbo, guest and public as principals, without SQL
        /// Server's fixed database roles such as db_owner or its INFORMATION_SCHEMA and sys users.
        /// sys.database_scoped_configurations gets only four rows, and Query Store is fixed as OFF.
        /// In master, server principals are only sa, public and sysadmin, without the other fixed
        /// server roles.
        /// </summary>
        public static string Script(bool master) =>
            string.Join("\n", DatabaseTables.Concat(master ? MasterTables : new string[0]).Select(CreateTable)) + "\n" +
            string.Join("\n", Views.Select(v => $"CREATE VIEW \"{v.Key}\" AS {v.Value};")) + "\n" +
            string.Join("\n", Types.Select(t => $"INSERT INTO \"sys.types\" VALUES ('{t.Name}', {t.SystemTypeId}, {t.UserTypeId}, 4, NULL, {t.MaxLength}, {t.Precision}, {t.Scale}, {(IsCharacterType(t.Name) ? "'SQL_Latin1_General_CP1_CI_AS'" : "NULL")}, 1, 0, {(t.UserTypeId >= 128 && t.UserTypeId < 256 ? 1 : 0)}, 0, 0, 0);")) + "\n" +
            "INSERT INTO \"sys.database_query_store_options\" VALUES (0, 'OFF', 0, 'OFF', 0, 0, 900, 60, 100, 30, 200, 1, 'ALL', 1, 'AUTO');\n" +
            "INSERT INTO \"sys.database_scoped_configurations\" VALUES (1, 'MAXDOP', 0, NULL), (2, 'LEGACY_CARDINALITY_ESTIMATION', 0, NULL), (3, 'PARAMETER_SNIFFING', 1, NULL), (4, 'QUERY_OPTIMIZER_HOTFIXES', 0, NULL);\n" +
            "INSERT INTO \"sys.schemas\" VALUES ('dbo', 1, 1), ('guest', 2, 2), ('INFORMATION_SCHEMA', 3, 3), ('sys', 4, 4);\n" +
            "INSERT INTO \"sys.database_principals\" VALUES ('dbo', 1, 'S', 'SQL_USER', 'dbo', TSQL_GETDATE(), TSQL_GETDATE(), NULL, 0), ('guest', 2, 'S', 'SQL_USER', 'guest', TSQL_GETDATE(), TSQL_GETDATE(), NULL, 0), ('public', 0, 'R', 'DATABASE_ROLE', NULL, TSQL_GETDATE(), TSQL_GETDATE(), 1, 0);\n" +
            (master ? "INSERT INTO \"sys.server_principals\" VALUES ('sa', 1, x'01', 'S', 'SQL_LOGIN', 0, TSQL_GETDATE(), TSQL_GETDATE(), 'master', 'us_english', NULL, NULL, 0), ('public', 2, x'02', 'R', 'SERVER_ROLE', 0, TSQL_GETDATE(), TSQL_GETDATE(), NULL, NULL, NULL, 1, 0), ('sysadmin', 3, x'03', 'R', 'SERVER_ROLE', 0, TSQL_GETDATE(), TSQL_GETDATE(), NULL, NULL, NULL, 1, 1);\n" : "");
    }
}
