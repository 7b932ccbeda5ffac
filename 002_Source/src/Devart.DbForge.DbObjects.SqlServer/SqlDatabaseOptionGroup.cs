/*
 * Presents the settings of one SqlDatabase as a flat set of typed properties, grouped into
 * thirteen categories for an option-group editor. The group holds no setting values of its own:
 * every accessor reads or writes the wrapped database, or its ScopedConfiguration and QueryStore
 * sub-objects, at the moment it is called. The CategoryInfo list on the class names each category
 * key with its resource strings and position, and each property's Category and SortOrder
 * attributes place it inside one of those keys. Most accessors pass values through unchanged.
 * DataFlushInterval scales by 60, StatisticsCollectionInterval wraps the stored interval in a
 * controller item, and setting RequestedOperationMode also switches IsQueryStoreOn. Four
 * properties have getters only: Database, IsHonorBrokerPriorityEnabled, ServiceBrokerInstance and
 * Trustworthy.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Devart.DbForge;
using Devart.DbForge.DbObjectModels.SqlServer;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.DbForge.DbObjects.SqlServer
{
	// Each entry pairs a category key with a display name and a description, both looked up by
	// resource key in MsSqlSR. The last argument ranks the categories from 0 (General) to 12
	// (QueryStore). The key string is what the Category attributes on the properties below refer
	// to, so renaming a key here means renaming every matching Category string as well.
	[CategoryInfo("General", typeof(MsSqlSR), "DatabaseOptionsCategory_General", "DatabaseOptionsCategoryDescription_General", -1, 0)]
	[CategoryInfo("State", typeof(MsSqlSR), "DatabaseOptionsCategory_State", "DatabaseOptionsCategoryDescription_State", -1, 1)]
	[CategoryInfo("Automatic", typeof(MsSqlSR), "DatabaseOptionsCategory_Automatic", "DatabaseOptionsCategoryDescription_Automatic", -1, 2)]
	[CategoryInfo("Cursor", typeof(MsSqlSR), "DatabaseOptionsCategory_Cursor", "DatabaseOptionsCategoryDescription_Cursor", -1, 3)]
	[CategoryInfo("Files", typeof(MsSqlSR), "DatabaseOptionsCategory_Files", "DatabaseOptionsCategoryDescription_Files", -1, 4)]
	[CategoryInfo("Filestream", typeof(MsSqlSR), "DatabaseOptionsCategory_Filestream", "DatabaseOptionsCategoryDescription_Filestream", -1, 5)]
	[CategoryInfo("Recovery", typeof(MsSqlSR), "DatabaseOptionsCategory_Recovery", "DatabaseOptionsCategoryDescription_Recovery", -1, 6)]
	[CategoryInfo("ServiceBroker", typeof(MsSqlSR), "DatabaseOptionsCategory_ServiceBroker", "DatabaseOptionsCategoryDescription_ServiceBroker", -1, 7)]
	[CategoryInfo("ChangeTracking", typeof(MsSqlSR), "DatabaseOptionsCategory_ChangeTracking", "DatabaseOptionsCategoryDescription_ChangeTracking", -1, 8)]
	[CategoryInfo("Containment", typeof(MsSqlSR), "DatabaseOptionsCategory_Containment", "DatabaseOptionsCategoryDescription_Containment", -1, 9)]
	[CategoryInfo("Miscellaneous", typeof(MsSqlSR), "DatabaseOptionsCategory_Miscellaneous", "DatabaseOptionsCategoryDescription_Miscellaneous", -1, 10)]
	[CategoryInfo("ScopedConfiguration", typeof(MsSqlSR), "DatabaseOptionsCategory_DatabaseScopedConfigurations", "DatabaseOptionsCategoryDescription_DatabaseScopedConfigurations", -1, 11)]
	[CategoryInfo("QueryStore", typeof(MsSqlSR), "DatabaseOptionsCategory_QueryStore", "DatabaseOptionsCategoryDescription_QueryStore", -1, 12)]
	[OptionGroupController(typeof(SqlDatabaseOptionGroupController))]
	internal class SqlDatabaseOptionGroup : OptionGroup
	{
		// The single database object that every property delegates to. It is assigned only in the
		// constructor and never replaced. No accessor checks it, so if the constructor receives
		// null, the first access to any setting throws a NullReferenceException.
		private SqlDatabase database;

		// Gives callers the wrapped database itself. There is no setter, so which database the
		// group wraps can only be chosen when the group is constructed.
		public SqlDatabase Database
		{
			// NoInlining tells the JIT to keep this accessor as a real call instead of inlining
			// it. The same attribute sits on every accessor and on the constructor, and it has no
			// effect on any value read or stored.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database;
			}
		}

		// Category must match one of the CategoryInfo keys declared on the class. SortOrder 0
		// ranks Collation first within General. Browsable(true) makes the property visible to
		// component-model property grids.
		[Persistent]
		[Browsable(true)]
		[Category("General")]
		[SortOrder(0)]
		public string Collation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns database.CollationName as is, and the setter stores the given string as
				// is. This accessor does no validation of its own, so an empty or null string is
				// handed to the model unchanged.
				return database.CollationName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.CollationName = value;
			}
		}

		// Exposed as RecoveryModel but backed by database.Recovery. It sits in General, not in the
		// Recovery category, which holds only PageVerify.
		[Persistent]
		[Browsable(true)]
		[Category("General")]
		[SortOrder(1)]
		public string RecoveryModel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.Recovery;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.Recovery = value;
			}
		}

		// The integer goes straight to database.CompatibilityLevel with no range check here, so
		// any int, including zero or a negative number, is stored as given.
		[Category("General")]
		[Persistent]
		[Browsable(true)]
		[SortOrder(2)]
		public int CompatibilityLevel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.CompatibilityLevel;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.CompatibilityLevel = value;
			}
		}

		// A bool despite its name; true or false maps directly to database.Containment.
		[Persistent]
		[Browsable(true)]
		[Category("General")]
		[SortOrder(3)]
		public bool ContainmentType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.Containment;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.Containment = value;
			}
		}

		// DefaultValue(false) lets component-model tools tell a changed value from the default,
		// for example when deciding whether to offer a reset. It does not set the database's
		// initial value, which always comes from the wrapped object.
		[Browsable(true)]
		[Category("State")]
		[Persistent]
		[SortOrder(0)]
		[DefaultValue(false)]
		public bool IsReadOnly
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsReadOnly;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsReadOnly = value;
			}
		}

		// Same pattern as IsReadOnly: a bool with a false default, passed through to
		// database.IsEncrypted.
		[Persistent]
		[Browsable(true)]
		[Category("State")]
		[DefaultValue(false)]
		[SortOrder(1)]
		public bool IsEncrypted
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsEncrypted;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsEncrypted = value;
			}
		}

		// Exposed as RestrictAccess but backed by database.UserAccess. Multiple is the value tools
		// treat as unchanged.
		[Persistent]
		[Browsable(true)]
		[Category("State")]
		[DefaultValue(RestrictAccess.Multiple)]
		[SortOrder(2)]
		public RestrictAccess RestrictAccess
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.UserAccess;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.UserAccess = value;
			}
		}

		// The Automatic category has five bool pass-throughs, ranked 0 through 4. Each one reads
		// and writes the database property of the same name.
		[Category("Automatic")]
		[DefaultValue(false)]
		[Persistent]
		[Browsable(true)]
		[SortOrder(0)]
		public bool IsAutoClose
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsAutoClose;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsAutoClose = value;
			}
		}

		[Category("Automatic")]
		[DefaultValue(false)]
		[Persistent]
		[Browsable(true)]
		[SortOrder(1)]
		public bool IsAutoCreateStats
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsAutoCreateStats;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsAutoCreateStats = value;
			}
		}

		[Category("Automatic")]
		[DefaultValue(false)]
		[SortOrder(2)]
		[Persistent]
		[Browsable(true)]
		public bool IsAutoShrink
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsAutoShrink;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsAutoShrink = value;
			}
		}

		[Category("Automatic")]
		[DefaultValue(false)]
		[SortOrder(3)]
		[Browsable(true)]
		[Persistent]
		public bool IsAutoUpdateStats
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsAutoUpdateStats;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsAutoUpdateStats = value;
			}
		}

		[Category("Automatic")]
		[DefaultValue(false)]
		[SortOrder(4)]
		[Persistent]
		[Browsable(true)]
		public bool IsAutoUpdateStatsAsync
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsAutoUpdateStatsAsync;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsAutoUpdateStatsAsync = value;
			}
		}

		// The Cursor category has two bool pass-throughs, ranked 0 and 1, both with a false
		// default.
		[Persistent]
		[Browsable(true)]
		[SortOrder(0)]
		[DefaultValue(false)]
		[Category("Cursor")]
		public bool IsCursorCloseOnCommit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsCursorCloseOnCommit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsCursorCloseOnCommit = value;
			}
		}

		[Browsable(true)]
		[Category("Cursor")]
		[Persistent]
		[SortOrder(1)]
		[DefaultValue(false)]
		public bool IsCursorDefault
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsCursorDefault;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsCursorDefault = value;
			}
		}

		// This is the only property whose DefaultValue is true, and it is the only one in the
		// Files category.
		[Persistent]
		[Browsable(true)]
		[Category("Files")]
		[DefaultValue(true)]
		[SortOrder(0)]
		public bool IsFulltextEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsFulltextEnabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsFulltextEnabled = value;
			}
		}

		// Exposed as FilestreamDirectoryName but backed by database.DirectoryName. The string is
		// stored unchanged, including an empty or null value.
		[Browsable(true)]
		[Category("Filestream")]
		[Persistent]
		[SortOrder(0)]
		public string FilestreamDirectoryName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.DirectoryName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.DirectoryName = value;
			}
		}

		// SortOrder 10 ranks this after FilestreamDirectoryName (0) in the Filestream category.
		// The enum value passes through to database.NonTransactedAccess.
		[Persistent]
		[Browsable(true)]
		[Category("Filestream")]
		[SortOrder(10)]
		public NonTransactedFileStreamAccess NonTransactedAccess
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.NonTransactedAccess;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.NonTransactedAccess = value;
			}
		}

		// Exposed as PageVerify but backed by database.PageVerifyOption. Checksum is the value
		// tools treat as unchanged.
		[Persistent]
		[Browsable(true)]
		[SortOrder(0)]
		[Category("Recovery")]
		[DefaultValue(PageVerification.Checksum)]
		public PageVerification PageVerify
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.PageVerifyOption;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.PageVerifyOption = value;
			}
		}

		// The first of three ServiceBroker entries, and the only one of the three with a setter.
		[DefaultValue(false)]
		[Browsable(true)]
		[SortOrder(0)]
		[Persistent]
		[Category("ServiceBroker")]
		public bool IsBrokerEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsBrokerEnabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsBrokerEnabled = value;
			}
		}

		// Getter only, so a property grid shows this as read-only and nothing written through this
		// group can change it.
		[Browsable(true)]
		[SortOrder(1)]
		[DefaultValue(false)]
		[Category("ServiceBroker")]
		[Persistent]
		public bool IsHonorBrokerPriorityEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsHonorBrokerPriorityEnabled;
			}
		}

		// Getter only: the Guid is read from database.ServiceBrokerInstance on each access and
		// cannot be set through this group.
		[DefaultValue(false)]
		[Persistent]
		[Browsable(true)]
		[SortOrder(2)]
		[Category("ServiceBroker")]
		public Guid ServiceBrokerInstance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.ServiceBrokerInstance;
			}
		}

		// The ChangeTracking category has four settings, ranked 0 through 3, all backed by
		// database properties with the same names.
		[Browsable(true)]
		[Persistent]
		[SortOrder(0)]
		[DefaultValue(false)]
		[Category("ChangeTracking")]
		public bool IsChangeTracking
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsChangeTracking;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsChangeTracking = value;
			}
		}

		// The number and RetentionPeriodUnits together describe one retention period, and their
		// defaults pair 2 with RetentionPeriodUnit.Days. Neither accessor looks at the other, so
		// changing the unit leaves the stored number as it was.
		[SortOrder(1)]
		[Browsable(true)]
		[DefaultValue(2)]
		[Persistent]
		[Category("ChangeTracking")]
		public int RetentionPeriod
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.RetentionPeriod;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.RetentionPeriod = value;
			}
		}

		// Stored independently of RetentionPeriod. Setting Hours, for example, does not rescale a
		// stored 2.
		[Browsable(true)]
		[DefaultValue(RetentionPeriodUnit.Days)]
		[Persistent]
		[SortOrder(2)]
		[Category("ChangeTracking")]
		public RetentionPeriodUnit RetentionPeriodUnits
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.RetentionPeriodUnits;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.RetentionPeriodUnits = value;
			}
		}

		[Browsable(true)]
		[Category("ChangeTracking")]
		[DefaultValue(false)]
		[Persistent]
		[SortOrder(3)]
		public bool IsAutoCleanup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsAutoCleanup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsAutoCleanup = value;
			}
		}

		// The Containment category has five settings, ranked 0 through 4. None of them has a
		// DefaultValue, so every value counts as set.
		[Browsable(true)]
		[Persistent]
		[Category("Containment")]
		[SortOrder(0)]
		public string DefaultLanguage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.DefaultLanguage;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.DefaultLanguage = value;
			}
		}

		[Browsable(true)]
		[Category("Containment")]
		[Persistent]
		[SortOrder(1)]
		public string DefaultFulltextLanguage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.DefaultFulltextLanguage;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.DefaultFulltextLanguage = value;
			}
		}

		[Category("Containment")]
		[Persistent]
		[Browsable(true)]
		[SortOrder(2)]
		public bool NestedTriggersEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.NestedTriggers;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.NestedTriggers = value;
			}
		}

		[Persistent]
		[Category("Containment")]
		[Browsable(true)]
		[SortOrder(3)]
		public bool TransformNoiseWords
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.TransformNoiseWords;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.TransformNoiseWords = value;
			}
		}

		[Persistent]
		[Browsable(true)]
		[SortOrder(4)]
		[Category("Containment")]
		public int TwoDigitYearCutoff
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.TwoDigitYearCutoff;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.TwoDigitYearCutoff = value;
			}
		}

		// The Miscellaneous category ranks its entries in steps of 10, from 0
		// (IsSnapshotIsolation) to 130 (Trustworthy). IsDateCorrelation and IsReadCommitedSnapshot
		// both carry 70.
		[Browsable(true)]
		[Persistent]
		[Category("Miscellaneous")]
		[SortOrder(0)]
		[DefaultValue(false)]
		public bool IsSnapshotIsolation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsSnapshotIsolation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsSnapshotIsolation = value;
			}
		}

		// Like the other ANSI and arithmetic flags below, this is a bool pass-through with a false
		// default, backed by the database property of the same name.
		[Browsable(true)]
		[SortOrder(10)]
		[Category("Miscellaneous")]
		[Persistent]
		[DefaultValue(false)]
		public bool IsAnsiNullDefault
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsAnsiNullDefault;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsAnsiNullDefault = value;
			}
		}

		[SortOrder(20)]
		[Category("Miscellaneous")]
		[Persistent]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool IsAnsiNulls
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsAnsiNulls;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsAnsiNulls = value;
			}
		}

		[SortOrder(30)]
		[Browsable(true)]
		[Category("Miscellaneous")]
		[Persistent]
		[DefaultValue(false)]
		public bool IsAnsiPadding
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsAnsiPadding;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsAnsiPadding = value;
			}
		}

		[SortOrder(40)]
		[Category("Miscellaneous")]
		[DefaultValue(false)]
		[Browsable(true)]
		[Persistent]
		public bool IsAnsiWarnings
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsAnsiWarnings;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsAnsiWarnings = value;
			}
		}

		[DefaultValue(false)]
		[SortOrder(50)]
		[Browsable(true)]
		[Persistent]
		[Category("Miscellaneous")]
		public bool IsArithabort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsArithabort;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsArithabort = value;
			}
		}

		[SortOrder(60)]
		[Persistent]
		[Category("Miscellaneous")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool IsConcatNullYieldsNull
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsConcatNullYieldsNull;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsConcatNullYieldsNull = value;
			}
		}

		[Browsable(true)]
		[DefaultValue(false)]
		[Category("Miscellaneous")]
		[SortOrder(70)]
		[Persistent]
		public bool IsDateCorrelation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsDateCorrelation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsDateCorrelation = value;
			}
		}

		[Persistent]
		[Browsable(true)]
		[Category("Miscellaneous")]
		[SortOrder(70)]
		[DefaultValue(false)]
		public bool IsReadCommitedSnapshot
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsReadCommitedSnapshot;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsReadCommitedSnapshot = value;
			}
		}

		[DefaultValue(false)]
		[Persistent]
		[Browsable(true)]
		[Category("Miscellaneous")]
		[SortOrder(90)]
		public bool IsNumericRoundabort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsNumericRoundabort;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsNumericRoundabort = value;
			}
		}

		[SortOrder(100)]
		[Category("Miscellaneous")]
		[Persistent]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool IsParameterizationForced
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsParameterizationForced;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsParameterizationForced = value;
			}
		}

		[DefaultValue(false)]
		[Persistent]
		[Browsable(true)]
		[SortOrder(110)]
		[Category("Miscellaneous")]
		public bool IsQuotedIdentifier
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsQuotedIdentifier;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsQuotedIdentifier = value;
			}
		}

		[Persistent]
		[DefaultValue(false)]
		[Browsable(true)]
		[Category("Miscellaneous")]
		[SortOrder(120)]
		public bool IsRecursiveTriggers
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.IsRecursiveTriggers;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.IsRecursiveTriggers = value;
			}
		}

		// Getter only. Trustworthy is shown in the grid, but this group offers no way to change
		// it.
		[Persistent]
		[DefaultValue(false)]
		[Category("Miscellaneous")]
		[Browsable(true)]
		[SortOrder(130)]
		public bool Trustworthy
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.Trustworthy;
			}
		}

		// Every ScopedConfiguration property goes through database.ScopedConfiguration on each
		// access, so if that sub-object is null, every read or write in this category throws. The
		// string defaults "OFF" and "PRIMARY" are compared as text by component-model tools.
		[Persistent]
		[Browsable(true)]
		[SortOrder(0)]
		[Category("ScopedConfiguration")]
		[DefaultValue("OFF")]
		public string LegacyCardinalityEstimation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Reads the sub-object's value afresh on each access. No copy is kept in the
				// group.
				return database.ScopedConfiguration.LegacyCardinalityEstimation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.ScopedConfiguration.LegacyCardinalityEstimation = value;
			}
		}

		[Persistent]
		[Browsable(true)]
		[SortOrder(10)]
		[DefaultValue("PRIMARY")]
		[Category("ScopedConfiguration")]
		public string LegacyCardinalityEstimationSecondary
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.ScopedConfiguration.LegacyCardinalityEstimationSecondary;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.ScopedConfiguration.LegacyCardinalityEstimationSecondary = value;
			}
		}

		// Exposed as MaxDop but backed by ScopedConfiguration.Maxdop. Zero is the value tools
		// treat as unchanged, and no range check is made here.
		[Category("ScopedConfiguration")]
		[Browsable(true)]
		[DefaultValue(0)]
		[SortOrder(20)]
		[Persistent]
		public int MaxDop
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.ScopedConfiguration.Maxdop;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.ScopedConfiguration.Maxdop = value;
			}
		}

		// Nullable, unlike MaxDop. A null passes through unchanged in both directions, and
		// DefaultValue(null) makes null the unchanged state.
		[Category("ScopedConfiguration")]
		[Persistent]
		[SortOrder(30)]
		[Browsable(true)]
		[DefaultValue(null)]
		public int? MaxdopSecondary
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.ScopedConfiguration.MaxdopSecondary;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.ScopedConfiguration.MaxdopSecondary = value;
			}
		}

		// Paired with ParameterSniffingSecondary: this entry defaults to "ON", the secondary entry
		// to "PRIMARY". Both pass through as plain strings with no validation in this group.
		[Category("ScopedConfiguration")]
		[DefaultValue("ON")]
		[Browsable(true)]
		[Persistent]
		[SortOrder(40)]
		public string ParameterSniffing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.ScopedConfiguration.ParameterSniffing;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.ScopedConfiguration.ParameterSniffing = value;
			}
		}

		[Category("ScopedConfiguration")]
		[Browsable(true)]
		[DefaultValue("PRIMARY")]
		[SortOrder(50)]
		[Persistent]
		public string ParameterSniffingSecondary
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.ScopedConfiguration.ParameterSniffingSecondary;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.ScopedConfiguration.ParameterSniffingSecondary = value;
			}
		}

		// Same pairing pattern as the other scoped settings: a primary string defaulting to "OFF",
		// followed by a Secondary entry defaulting to "PRIMARY".
		[Browsable(true)]
		[Category("ScopedConfiguration")]
		[SortOrder(60)]
		[Persistent]
		[DefaultValue("OFF")]
		public string QueryOptimizerHotfixes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.ScopedConfiguration.QueryOptimizerHotfixes;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.ScopedConfiguration.QueryOptimizerHotfixes = value;
			}
		}

		[Persistent]
		[DefaultValue("PRIMARY")]
		[Category("ScopedConfiguration")]
		[Browsable(true)]
		[SortOrder(70)]
		public string QueryOptimizerHotfixesSecondary
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.ScopedConfiguration.QueryOptimizerHotfixesSecondary;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.ScopedConfiguration.QueryOptimizerHotfixesSecondary = value;
			}
		}

		// Every QueryStore property goes through database.QueryStore on each access, so a null
		// sub-object makes every property in this category throw.
		[DefaultValue("READ_WRITE")]
		[Category("QueryStore")]
		[Browsable(true)]
		[Persistent]
		[SortOrder(0)]
		public string ActualOperationMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Exposed as ActualOperationMode but backed by QueryStore.ActualStateDesc. The
				// setter writes that same field, with no link to RequestedOperationMode.
				return database.QueryStore.ActualStateDesc;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.QueryStore.ActualStateDesc = value;
			}
		}

		[Persistent]
		[DefaultValue("READ_WRITE")]
		[Browsable(true)]
		[Category("QueryStore")]
		[SortOrder(10)]
		public string RequestedOperationMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Exposed as RequestedOperationMode but backed by QueryStore.DesiredStateDesc.
				return database.QueryStore.DesiredStateDesc;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.QueryStore.DesiredStateDesc = value;
				// Every write also recomputes database.IsQueryStoreOn. string.Compare uses the
				// current culture and is case-sensitive, so only exactly "OFF" gives zero and
				// turns the flag off. "READ_WRITE", "off" and null all compare as non-zero and
				// turn it on. Because the state string is stored first and the flag is derived
				// from the same value, the two stay in step on every write.
				database.IsQueryStoreOn = string.Compare(value, "OFF") != 0;
			}
		}

		[SortOrder(20)]
		[Category("QueryStore")]
		[Browsable(true)]
		[DefaultValue(0)]
		[Persistent]
		public int DataFlushInterval
		{
			// The stored value is 60 times the value shown.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Integer division truncates. A stored 900 reads as 15, a stored 90 reads as 1,
				// and a stored 59 reads as 0.
				return database.QueryStore.DataFlushInterval / 60;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Multiplies back by 60, so writing 15 stores 900. A stored 90 that is read as 1
				// and written back becomes 60, because the remainder is lost.
				database.QueryStore.DataFlushInterval = value * 60;
			}
		}

		[Category("QueryStore")]
		[Persistent]
		[Browsable(true)]
		[SortOrder(30)]
		[DefaultValue(0)]
		public SqlDatabaseOptionGroupController.StatisticsCollectionIntervalItem StatisticsCollectionInterval
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Builds a new controller item from QueryStore.IntervalLength on every read. The
				// group keeps no item between calls.
				return new SqlDatabaseOptionGroupController.StatisticsCollectionIntervalItem(database.QueryStore.IntervalLength);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Only the item's Minutes value is kept. Nothing else about the item is stored.
				database.QueryStore.IntervalLength = value.Minutes;
			}
		}

		[SortOrder(40)]
		[Browsable(true)]
		[Persistent]
		[Category("QueryStore")]
		[DefaultValue(0)]
		public int MaxStorageSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Passed through unscaled, unlike DataFlushInterval. No range check is made here.
				return database.QueryStore.MaxStorageSize;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.QueryStore.MaxStorageSize = value;
			}
		}

		// Defaults to "NONE". The capture-mode string is stored unchanged, with no validation in
		// this group.
		[Category("QueryStore")]
		[SortOrder(50)]
		[Persistent]
		[Browsable(true)]
		[DefaultValue("NONE")]
		public string QueryStoreCaptureMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.QueryStore.QueryCaptureMode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.QueryStore.QueryCaptureMode = value;
			}
		}

		// Defaults to "OFF". The cleanup-mode string is stored unchanged, with no validation in
		// this group.
		[Persistent]
		[SortOrder(60)]
		[Category("QueryStore")]
		[DefaultValue("OFF")]
		[Browsable(true)]
		public string SizeBasedCleanupMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return database.QueryStore.SizeBasedCleanupMode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.QueryStore.SizeBasedCleanupMode = value;
			}
		}

		[Browsable(true)]
		[SortOrder(70)]
		[DefaultValue(null)]
		[Persistent]
		[Category("QueryStore")]
		public int StaleQueryThreshold
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Passed straight through to QueryStore.StaleQueryThreshold, in whatever unit the
				// model uses.
				return database.QueryStore.StaleQueryThreshold;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.QueryStore.StaleQueryThreshold = value;
			}
		}

		[Persistent]
		[SortOrder(80)]
		[Category("QueryStore")]
		[Browsable(true)]
		[DefaultValue(null)]
		public int MaxPlansPerQuery
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Passed straight through to QueryStore.MaxPlansPerQuery with no range check here.
				return database.QueryStore.MaxPlansPerQuery;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				database.QueryStore.MaxPlansPerQuery = value;
			}
		}

		// Stores the given database without a null check. Because every accessor reads the wrapped
		// object at call time, this assignment is the group's only state.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SqlDatabaseOptionGroup(SqlDatabase database)
		{
			this.database = database;
		}
	}
}
