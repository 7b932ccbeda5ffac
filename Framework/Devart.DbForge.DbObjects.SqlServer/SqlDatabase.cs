using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.DbForge.DbObjects.SqlServer
{
	/// <summary>
	/// Kind of a database file: rows data, log, FILESTREAM data.
	/// </summary>
	public enum DbFileType
	{
		Data,
		Log,
		FileStream
	}

	/// <summary>
	/// Kind of a filegroup: rows, FILESTREAM data, memory-optimized data.
	/// </summary>
	public enum SqlDbFileGroupType
	{
		Rows,
		FileStreamDataFilegroup,
		MemoryOptimizedDataFilegroup
	}

	/// <summary>
	/// Who may connect to a database.
	/// </summary>
	public enum RestrictAccess
	{
		Multiple,
		Single,
		Restricted
	}

	/// <summary>
	/// How a database checks its pages.
	/// </summary>
	public enum PageVerification
	{
		None,
		TornPageDetection,
		Checksum
	}

	/// <summary>
	/// Unit of the change tracking retention period.
	/// </summary>
	public enum RetentionPeriodUnit
	{
		Minutes,
		Hours,
		Days
	}

	/// <summary>
	/// Access to FileTable data without transactions.
	/// </summary>
	public enum NonTransactedFileStreamAccess
	{
		Off,
		ReadOnly,
		Full
	}

	/// <summary>
	/// A list of a database's files or filegroups; a copy of the list copies its items.
	/// </summary>
	public class DbObjectList<T> : List<T>, ICloneable where T : ICloneable
	{
		public object Clone()
		{
			DbObjectList<T> copy = new DbObjectList<T>();
			copy.AddRange(this.Select(item => (T)item.Clone()));
			return copy;
		}
	}

	/// <summary>
	/// A file of a database. Sizes are in kilobytes; <see cref="MaxSize"/> -1 is unlimited; <see cref="Growth"/> is in
	/// percent when <see cref="IsPercentGrowth"/>.
	/// </summary>
	public class SqlDbFile : ICloneable
	{
		public SqlDbFile(string name, SqlDatabase database)
		{
			Name = name;
			OwnerObject = database;
			IsNotCreated = true;
			Size = 8 * 1024;
			Growth = 64 * 1024;
			MaxSize = -1;
		}

		public string Name { get; set; }

		public SqlDatabase OwnerObject { get; set; }

		public int FileId { get; set; }

		public string PhysicalName { get; set; }

		public DbFileType FileType { get; set; }

		public string Filegroup { get; set; }

		public long Size { get; set; }

		public long Growth { get; set; }

		public long MaxSize { get; set; }

		public bool IsPercentGrowth { get; set; }

		public bool IsAutogrowthEnabled => Growth != 0;

		public bool IsNotCreated { get; set; }

		/// <summary>
		/// True for the files the database was created with (the primary data file and the first log file).
		/// </summary>
		public bool IsInitial => FileId == 1 || FileId == 2;

		public bool IsFileInitial => IsInitial;

		/// <summary>
		/// A path beside the database's primary file (or the server's default folder) named after the file.
		/// </summary>
		public string GeneratePhysicalName(SqlDatabase database)
		{
			SqlDbFile primary = database?.DbFiles.FirstOrDefault(file => file.FileType == DbFileType.Data && !string.IsNullOrEmpty(file.PhysicalName));
			string folder = primary != null ? System.IO.Path.GetDirectoryName(primary.PhysicalName) : string.Empty;
			string extension = FileType == DbFileType.Log ? ".ldf" : FileType == DbFileType.FileStream ? string.Empty : ".ndf";
			return PhysicalName = string.IsNullOrEmpty(folder) ? Name + extension : System.IO.Path.Combine(folder, Name + extension);
		}

		public static long RoundToMb(long kilobytes)
		{
			return kilobytes < 0 ? kilobytes : (kilobytes + 1023) / 1024;
		}

		public object Clone() => MemberwiseClone();
	}

	/// <summary>
	/// A filegroup of a database: rows, FILESTREAM or memory-optimized data.
	/// </summary>
	public class SqlDbFileGroup : ICloneable
	{
		public SqlDbFileGroup(string name, SqlDatabase database)
		{
			Name = name;
			OwnerObject = database;
			IsNotCreated = true;
		}

		public string Name { get; set; }

		public SqlDatabase OwnerObject { get; set; }

		public SqlDbFileGroupType GroupType { get; set; }

		public bool IsDefault { get; set; }

		public bool IsReadOnly { get; set; }

		public bool IsNotCreated { get; set; }

		public bool IsFilestream => GroupType == SqlDbFileGroupType.FileStreamDataFilegroup;

		public bool GetIsPrimary(ISchemaObjectNameConverter converter)
		{
			return converter.Compare(Name, "PRIMARY") == 0;
		}

		/// <summary>
		/// The default filegroup of the database for rows or FILESTREAM data.
		/// </summary>
		public static string GetDefaultFilegroupName(bool filestream, SqlDatabase database)
		{
			SqlDbFileGroup group = database?.Filegroups.FirstOrDefault(filegroup => filegroup.IsDefault && filegroup.IsFilestream == filestream);
			return group != null ? group.Name : filestream ? null : "PRIMARY";
		}

		public object Clone() => MemberwiseClone();
	}

	/// <summary>
	/// The Query Store options of a database.
	/// </summary>
	public class SqlQueryStoreOptions : ICloneable
	{
		public string ActualStateDesc { get; set; } = "OFF";

		public string DesiredStateDesc { get; set; } = "OFF";

		/// <summary>
		/// In seconds.
		/// </summary>
		public int DataFlushInterval { get; set; } = 900;

		/// <summary>
		/// Statistics collection interval in minutes.
		/// </summary>
		public int IntervalLength { get; set; } = 60;

		public int MaxStorageSize { get; set; } = 100;

		public string QueryCaptureMode { get; set; } = "ALL";

		public string SizeBasedCleanupMode { get; set; } = "AUTO";

		public int StaleQueryThreshold { get; set; } = 30;

		public int MaxPlansPerQuery { get; set; } = 200;

		public object Clone() => MemberwiseClone();
	}

	/// <summary>
	/// The database scoped configurations of a database (values as the server names them: ON, OFF, PRIMARY).
	/// </summary>
	public class SqlScopedConfiguration : ICloneable
	{
		public string LegacyCardinalityEstimation { get; set; } = "OFF";

		public string LegacyCardinalityEstimationSecondary { get; set; } = "PRIMARY";

		public int Maxdop { get; set; }

		public int? MaxdopSecondary { get; set; }

		public string ParameterSniffing { get; set; } = "ON";

		public string ParameterSniffingSecondary { get; set; } = "PRIMARY";

		public string QueryOptimizerHotfixes { get; set; } = "OFF";

		public string QueryOptimizerHotfixesSecondary { get; set; } = "PRIMARY";

		public object Clone() => MemberwiseClone();
	}

	/// <summary>
	/// A SQL Server database: files, filegroups, options, schemas and the database-level objects the editors list.
	/// </summary>
	public class SqlDatabase : DbDatabase, IAuthorizable
	{
		public SqlDatabase(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Schemas = new DbObjectCollection(this, typeof(SqlSchema));
			Defaults = new DbObjectCollection(this, typeof(SqlDefault));
			UserDataTypes = new DbObjectCollection(this, typeof(SqlUserDataType));
			XmlSchemaCollections = new DbObjectCollection(this, typeof(SqlXmlSchemaCollection));
			PartitionSchemas = new DbObjectCollection(this, typeof(SqlPartitionScheme));
			PartitionFunctions = new DbObjectCollection(this, typeof(SqlPartitionFunction));
			DbFiles = new DbObjectList<SqlDbFile>();
			Filegroups = new DbObjectList<SqlDbFileGroup>();
			QueryStore = new SqlQueryStoreOptions();
			ScopedConfiguration = new SqlScopedConfiguration();
			Recovery = "FULL";
			CompatibilityLevel = 150;
			PageVerifyOption = PageVerification.Checksum;
			IsAutoCreateStats = IsAutoUpdateStats = true;
			NestedTriggers = TransformNoiseWords = false;
			TwoDigitYearCutoff = 2049;
			RetentionPeriod = 2;
			RetentionPeriodUnits = RetentionPeriodUnit.Days;
			IsAutoCleanup = true;
		}

		protected override Type TableType => typeof(SqlTable);

		protected override Type ViewType => typeof(SqlView);

		public DbObjectCollection Schemas { get; private set; }

		public DbObjectCollection Defaults { get; private set; }

		public DbObjectCollection UserDataTypes { get; private set; }

		public DbObjectCollection XmlSchemaCollections { get; private set; }

		public DbObjectCollection PartitionSchemas { get; private set; }

		public DbObjectCollection PartitionFunctions { get; private set; }

		public DbObjectList<SqlDbFile> DbFiles { get; private set; }

		public DbObjectList<SqlDbFileGroup> Filegroups { get; private set; }

		/// <summary>
		/// The login that owns the database.
		/// </summary>
		public string DatabaseOwner { get; set; }

		string IAuthorizable.PrincipalName { get => DatabaseOwner; set => DatabaseOwner = value; }

		public string CollationName { get; set; }

		public string Recovery { get; set; }

		public int CompatibilityLevel { get; set; }

		/// <summary>
		/// True for a partially contained database.
		/// </summary>
		public bool Containment { get; set; }

		public bool IsReadOnly { get; set; }

		public bool IsEncrypted { get; set; }

		public RestrictAccess UserAccess { get; set; }

		public bool IsAutoClose { get; set; }

		public bool IsAutoCreateStats { get; set; }

		public bool IsAutoShrink { get; set; }

		public bool IsAutoUpdateStats { get; set; }

		public bool IsAutoUpdateStatsAsync { get; set; }

		public bool IsCursorCloseOnCommit { get; set; }

		/// <summary>
		/// True for LOCAL cursors by default.
		/// </summary>
		public bool IsCursorDefault { get; set; }

		public bool IsFulltextEnabled { get; set; }

		public string DirectoryName { get; set; }

		public NonTransactedFileStreamAccess NonTransactedAccess { get; set; }

		public PageVerification PageVerifyOption { get; set; }

		public bool IsBrokerEnabled { get; set; }

		public bool IsHonorBrokerPriorityEnabled { get; set; }

		public Guid ServiceBrokerInstance { get; set; }

		public bool IsChangeTracking { get; set; }

		public int RetentionPeriod { get; set; }

		public RetentionPeriodUnit RetentionPeriodUnits { get; set; }

		public bool IsAutoCleanup { get; set; }

		public string DefaultLanguage { get; set; }

		public string DefaultFulltextLanguage { get; set; }

		public bool NestedTriggers { get; set; }

		public bool TransformNoiseWords { get; set; }

		public int TwoDigitYearCutoff { get; set; }

		public bool IsSnapshotIsolation { get; set; }

		public bool IsAnsiNullDefault { get; set; }

		public bool IsAnsiNulls { get; set; }

		public bool IsAnsiPadding { get; set; }

		public bool IsAnsiWarnings { get; set; }

		public bool IsArithabort { get; set; }

		public bool IsConcatNullYieldsNull { get; set; }

		public bool IsDateCorrelation { get; set; }

		public bool IsReadCommitedSnapshot { get; set; }

		public bool IsNumericRoundabort { get; set; }

		public bool IsParameterizationForced { get; set; }

		public bool IsQuotedIdentifier { get; set; }

		public bool IsRecursiveTriggers { get; set; }

		public bool Trustworthy { get; set; }

		public bool IsQueryStoreOn { get; set; }

		public SqlQueryStoreOptions QueryStore { get; private set; }

		public SqlScopedConfiguration ScopedConfiguration { get; private set; }

		public static string GetUserAccessKeyword(RestrictAccess access)
		{
			return access == RestrictAccess.Single ? "SINGLE_USER" : access == RestrictAccess.Restricted ? "RESTRICTED_USER" : "MULTI_USER";
		}

		public static string GetPageVerificationKeyword(PageVerification verification)
		{
			return verification == PageVerification.TornPageDetection ? "TORN_PAGE_DETECTION" : verification == PageVerification.Checksum ? "CHECKSUM" : "NONE";
		}

		public static string GetRetentionPeriodUnitsKeyword(RetentionPeriodUnit unit)
		{
			return unit.ToString().ToUpperInvariant();
		}

		public static string GetNonTransactedAccessString(NonTransactedFileStreamAccess access)
		{
			return access == NonTransactedFileStreamAccess.ReadOnly ? "READ_ONLY" : access.ToString().ToUpperInvariant();
		}

		/// <summary>
		/// The compatibility level the server's version gives new databases (90 for 2005 … 160 for 2022).
		/// </summary>
		public static int GetCompatibilityLevel(ServerInformation serverInformation)
		{
			return (serverInformation?.MajorVersion ?? 15) * 10;
		}
	}

	/// <summary>
	/// A schema of a database.
	/// </summary>
	public class SqlSchema : DbObject, IAuthorizable
	{
		public static readonly string[] SystemSchemas = { "sys", "INFORMATION_SCHEMA", "guest", "db_owner", "db_accessadmin", "db_securityadmin", "db_ddladmin", "db_backupoperator", "db_datareader", "db_datawriter", "db_denydatareader", "db_denydatawriter" };

		public SqlSchema(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public override bool IsSchemaObject => false;

		public override string FullName => NameConverter.Build(Owner, Name);

		public string PrincipalName { get; set; }
	}

	/// <summary>
	/// A default object (CREATE DEFAULT) bound to columns.
	/// </summary>
	public class SqlDefault : DbSourceObject
	{
		public SqlDefault(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}
	}

	/// <summary>
	/// An alias data type (CREATE TYPE … FROM).
	/// </summary>
	public class SqlUserDataType : DbObject
	{
		public SqlUserDataType(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public override string ObjectType => "UserDataType";

		public SqlColumnType BaseType { get; set; }

		public int Length { get; set; }

		public int? Precision { get; set; }

		public int? Scale { get; set; }

		public bool Nullable { get; set; }
	}

	/// <summary>
	/// An XML schema collection of a database.
	/// </summary>
	public class SqlXmlSchemaCollection : DbObject
	{
		public SqlXmlSchemaCollection(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}
	}

	/// <summary>
	/// A partition function: its input type and boundary values.
	/// </summary>
	public class SqlPartitionFunction : DbObject
	{
		public SqlPartitionFunction(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			BoundaryValues = new List<string>();
		}

		public override bool IsSchemaObject => false;

		public override string FullName => NameConverter.Build(Owner, Name);

		public string InputType { get; set; }

		public bool RangeRight { get; set; }

		public List<string> BoundaryValues { get; set; }
	}

	/// <summary>
	/// A partition scheme: its function and the filegroups of its partitions.
	/// </summary>
	public class SqlPartitionScheme : DbObject
	{
		public SqlPartitionScheme(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
			Filegroups = new List<string>();
		}

		public override bool IsSchemaObject => false;

		public override string FullName => NameConverter.Build(Owner, Name);

		public string PartitionFunctionName { get; set; }

		public List<string> Filegroups { get; set; }

		public bool IsFilestream { get; set; }
	}
}
