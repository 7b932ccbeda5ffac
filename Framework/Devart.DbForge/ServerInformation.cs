/*
 * Answers what the connected SQL Server is and supports. The constructor folds the version string
 * into one comparable number; IsPropertySupported checks a feature name against the major version
 * that brought it and, for some features, against whether the server is Azure. GetProperty runs a
 * query through the connection on first request and caches the result under a lock, and
 * SetProperty overrides or clears that cache. Query failures give fixed defaults rather than
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Devart.DbForge
{
	/// <summary>
	/// What the connected server is and supports, asked of the server once and kept.
	/// </summary>
	public class ServerInformation : Devart.Shell.IPropertyProvider
	{
		/// <summary>
		/// Features and the SQL Server major version that brought them.
		/// </summary>
		private static readonly Dictionary<string, int> features = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
		{
			{ "SupportsComputedColumns", 8 }, { "SupportsUniqueIndexesForFK", 8 }, { "SupportsNestedTriggers", 8 }, { "SupportsDbObjectRefactoring", 8 },
			{ "SupportsTwoDigitYearCutoff", 8 }, { "SelectInsertDisabledTypes", 8 }, { "SupportsFullTextEnabledChange", 8 },
			{ "SupportsSchemaName", 9 }, { "Synonym", 9 }, { "ExtendedProperty", 9 }, { "SupportsColumnComments", 9 }, { "SupportsXmlIndex", 9 },
			{ "SupportsPartitioning", 9 }, { "SupportsPartitionSheme", 9 }, { "SupportsServiceBroker", 9 }, { "SupportsChecksumPageVerify", 9 },
			{ "SupportsFileGroup", 8 }, { "SupportsSpatial", 10 }, { "SupportsFilestream", 10 }, { "SupportsFileStreamOption", 10 },
			{ "SupportsDataCompression", 10 }, { "SupportsChangeTracking", 10 }, { "SupportsDatabaseEncryption", 10 }, { "SupportsHonorBrokerPriority", 10 },
			{ "SupportsTransformNoiseWords", 11 }, { "SupportsDefaultLanguage", 11 }, { "SupportsDefaultFulltextLanguage", 11 }, { "SupportsContainment", 11 },
			{ "Sequence", 11 }, { "SupportsColumnstoreIndex", 11 }, { "SupportsChangeFilestreamMaxSize", 11 },
			{ "SupportsClusteredColumnstoreIndex", 12 }, { "SupportsMemoryOptimizedData", 12 }, { "SupportsIncremental", 12 },
			{ "QueryStore", 13 }, { "ScopedConfiguration", 13 }
		};

		/// <summary>
		/// Features Azure SQL Database lacks.
		/// </summary>
		private static readonly HashSet<string> notOnAzure = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"SupportsFileGroup", "SupportsFilestream", "SupportsFileStreamOption", "SupportsServiceBroker", "SupportsChangeFilestreamMaxSize",
			"SupportsPartitionSheme", "SupportsNestedTriggers", "SupportsTwoDigitYearCutoff", "SupportsHonorBrokerPriority", "SupportsDatabaseEncryption"
		};

		private readonly IDataConnectionSupport connectionSupport;
		/// <summary>
		/// Cache keyed by property name, ignoring case; shared between threads and guarded by
		/// locking on itself.
		/// </summary>
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public ServerInformation(IDataConnectionSupport connectionSupport, string serverVersion)
		{
			this.connectionSupport = connectionSupport;
			ServerVersion = serverVersion;
			// A null version acts as "0", giving version number 0, so every versioned feature
			// reports unsupported.
			string[] parts = (serverVersion ?? "0").Split('.');
			// Each part keeps only its leading digits, and an empty result is padded to "0";
			// missing parts count as 0. For "15.00.2000" the parts are 15, 0 and 2000, and any
			// fourth part is ignored.
			Func<int, int> part = number => number < parts.Length ? int.Parse(new string(parts[number].TakeWhile(char.IsDigit).ToArray()).PadLeft(1, '0'), CultureInfo.InvariantCulture) : 0;
			// The build is capped at 9999 so it cannot spill into the minor field: "10.50.16000"
			// gives 10000000 + 500000 + 9999 = 10509999, and "15.00.2000" gives 15002000.
			ServerVersionNumber = part(0) * 1000000 + part(1) * 10000 + Math.Min(part(2), 9999);
		}

		/// <summary>
		/// The server's version as it gives it ("15.00.2000").
		/// </summary>
		public string ServerVersion { get; }

		/// <summary>
		/// major × 1 000 000 + minor × 10 000 + build: 11000000 and up is SQL Server 2012 and later.
		/// </summary>
		public int ServerVersionNumber { get; }

		/// <summary>
		/// Integer division drops minor and build: 15002000 gives 15.
		/// </summary>
		public int MajorVersion => ServerVersionNumber / 1000000;

		public bool IsSqlAzure => Equals(GetProperty("IsSqlAzure"), true);

		public bool IsPropertySupported(string name)
		{
			// IsSqlAzure is not in the feature table, so it is answered from the server query
			// instead.
			if (string.Equals(name, "IsSqlAzure", StringComparison.OrdinalIgnoreCase))
				return IsSqlAzure;
			int version;
			// Unknown names are unsupported, and so is a feature newer than the server: "Sequence"
			// needs 11, so a server at 10.50 gets false.
			if (!features.TryGetValue(name, out version) || MajorVersion < version)
				return false;
			// An Azure-excluded feature is refused on Azure even when the version is high enough;
			// this may query the server for IsSqlAzure.
			return !notOnAzure.Contains(name) || !IsSqlAzure;
		}

		/// <summary>
		/// A property of the server (DefaultSchema, IsSqlAzure, Collations, Principals, DefaultLanguage,
		/// DefaultFulltextLanguage, TwoDigitYearCutoff, DefaultCollation, SelectInsertDisabledTypes), read once.
		/// </summary>
		public object GetProperty(string name, params object[] args)
		{
			// The lock is held while ReadProperty queries the server, so concurrent callers wait
			// and each name is read once.
			lock (properties)
			{
				object value;
				// Null results are cached too, so an unknown name is not looked up again until
				// SetProperty removes it.
				if (!properties.TryGetValue(name, out value))
					properties[name] = value = ReadProperty(name);
				return value;
			}
		}

		object Devart.Shell.IPropertyProvider.GetProperty(string name) => GetProperty(name);

		/// <summary>
		/// Sets a property; null makes it read again from the server when next asked.
		/// </summary>
		public void SetProperty(string name, object value)
		{
			// Removing the entry makes the next GetProperty query the server again.
			lock (properties)
				if (value == null)
					properties.Remove(name);
				else
					properties[name] = value;
		}

		private object Scalar(string sql, object defaultValue)
		{
			// Only data and provider exceptions turn into the default; any other exception reaches
			// the caller.
			try
			{
				object value = QueryHelper.ExecuteScalar(connectionSupport, sql);
				// No row or a NULL result also gives the default.
				return value == null || value is DBNull ? defaultValue : value;
			}
			catch (DataException)
			{
				return defaultValue;
			}
			catch (System.Data.Common.DbException)
			{
				return defaultValue;
			}
		}

		private string[] Names(string sql)
		{
			List<string> names = new List<string>();
			try
			{
				// Takes the first column of each row as a string; if the provider fails midway,
				// the names read before the failure are still returned.
				QueryHelper.ExecuteReader(connectionSupport, sql, reader =>
				{
					while (reader.Read())
						names.Add(reader.GetString(0));
				});
			}
			catch (System.Data.Common.DbException)
			{
			}
			return names.ToArray();
		}

		private object ReadProperty(string name)
		{
			switch (name)
			{
				case "DefaultSchema":
					return Convert.ToString(Scalar("SELECT SCHEMA_NAME()", "dbo"), CultureInfo.InvariantCulture);
				case "IsSqlAzure":
					// Engine edition 5 is Azure SQL Database; a failed query gives 0, so the
					// server is taken as not Azure.
					return Convert.ToInt32(Scalar("SELECT CAST(SERVERPROPERTY('EngineEdition') AS int)", 0), CultureInfo.InvariantCulture) == 5;
				case "DefaultCollation":
					return Convert.ToString(Scalar("SELECT CAST(SERVERPROPERTY('Collation') AS nvarchar(128))", "SQL_Latin1_General_CP1_CI_AS"), CultureInfo.InvariantCulture);
				case "Collations":
					return Names("SELECT name FROM sys.fn_helpcollations() ORDER BY name");
				case "Principals":
					return Names("SELECT name FROM sys.database_principals WHERE type IN ('S', 'U', 'G', 'R', 'A', 'E', 'X') ORDER BY name");
				case "DefaultLanguage":
					return Convert.ToString(Scalar("SELECT l.name FROM sys.configurations c JOIN sys.syslanguages l ON l.langid = CAST(c.value_in_use AS int) WHERE c.name = 'default language'", "us_english"), CultureInfo.InvariantCulture);
				case "DefaultFulltextLanguage":
					return Convert.ToString(Scalar("SELECT l.name FROM sys.configurations c JOIN sys.fulltext_languages l ON l.lcid = CAST(c.value_in_use AS int) WHERE c.name = 'default full-text language'", "English"), CultureInfo.InvariantCulture);
				case "TwoDigitYearCutoff":
					// Falls back to 2049 when the setting cannot be read.
					return Convert.ToInt32(Scalar("SELECT CAST(value_in_use AS int) FROM sys.configurations WHERE name = 'two digit year cutoff'", 2049), CultureInfo.InvariantCulture);
				case "SelectInsertDisabledTypes":
					// A fixed list; no query is run.
					return new[] { "timestamp", "rowversion" };
				default:
					// Unknown names give null, which GetProperty then caches.
					return null;
			}
		}
	}
}
