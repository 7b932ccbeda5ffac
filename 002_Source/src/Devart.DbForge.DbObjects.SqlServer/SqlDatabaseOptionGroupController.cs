/*
 * Supplies everything a DevExpress property-grid editor needs for a SQL Server database's option
 * group: captions, descriptions, visibility, enabled state, editors and value conversion, each
 * chosen by option name. GetEditor hands out one shared repository item per option and refills its
 * combo list on every call. SetValue turns what the editor returns (wrapper items or numeric text)
 * back into model values before writing them to the group. The CustomDisplayText handlers render
 * either a wrapper item or a raw model value, because the editor can hold both. The
 * default-language list is loaded from the server inside GetValue, so that call must come before
 * the list is useful.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Devart.DbForge;
using Devart.DbForge.DbObjectModels.SqlServer;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using Devart.DbForge.Utils;
using Devart.Shell;
using Devart.Shell.Common.Utils;
using Devart.Shell.Controls;

namespace Devart.DbForge.DbObjects.SqlServer
{
	public class SqlDatabaseOptionGroupController : IOptionGroupController, IOptionGroupEditorController
	{
		/// <summary>
		/// Wraps a PageVerification value so the combo shows its keyword text while SetValue can
		/// read back the enum value.
		/// </summary>
		private class PageVerifyComboboxItem
		{
			public PageVerification PageVerification { get; private set; }

			public PageVerifyComboboxItem(PageVerification verification)
			{
				PageVerification = verification;
			}

			public override string ToString()
			{
				// The combo box displays items by ToString, so this keyword is what the user sees
				// in the list.
				return SqlDatabase.GetPageVerificationKeyword(PageVerification);
			}
		}
		/// <summary>
		/// One choice in the statistics collection interval list, stored in minutes and shown as a
		/// localized minute, hour or day text.
		/// </summary>
		internal class StatisticsCollectionIntervalItem
		{
			public int Minutes { get; private set; }

			internal StatisticsCollectionIntervalItem(int minutes)
			{
				Minutes = minutes;
			}

			/// <summary>
			/// Only the seven minute counts produced by GetItems are handled; any other count
			/// reaches the default branch and throws, so new values must be added here and in
			/// GetItems together.
			/// </summary>
			public override string ToString()
			{
				switch (Minutes)
				{
				case 1:
					return MsSqlSR.OneMinute;
				case 5:
				case 10:
				case 15:
				case 30:
					// Formats with the invariant culture, so for example 15 is written as "15"
					// into the NumberMinutes pattern.
					return string.Format(CultureInfo.InvariantCulture, MsSqlSR.NumberMinutes, Minutes);
				case 60:
					return MsSqlSR.OneHour;
				case 1440:
					// 1440 minutes divided by 1440 gives 1, so the day text is formatted with the
					// number 1.
					return string.Format(CultureInfo.InvariantCulture, MsSqlSR.NumberDays, Minutes / 1440);
				default:
					throw new Exception();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static StatisticsCollectionIntervalItem[] GetItems()
			{
				return new StatisticsCollectionIntervalItem[]
				{
					new StatisticsCollectionIntervalItem(1),
					new StatisticsCollectionIntervalItem(5),
					new StatisticsCollectionIntervalItem(10),
					new StatisticsCollectionIntervalItem(15),
					new StatisticsCollectionIntervalItem(30),
					new StatisticsCollectionIntervalItem(60),
					new StatisticsCollectionIntervalItem(1440),
				};
			}
		}

		/// <summary>
		/// Wraps a RetentionPeriodUnit so the combo shows its keyword while SetValue can unwrap the
		/// enum value.
		/// </summary>
		private class RetentionPeriodUnitsComboboxItem
		{
			public RetentionPeriodUnit RetentionPeriodUnits { get; private set; }

			public RetentionPeriodUnitsComboboxItem(RetentionPeriodUnit retentionPeriodUnits)
			{
				RetentionPeriodUnits = retentionPeriodUnits;
			}

			public override string ToString()
			{
				return SqlDatabase.GetRetentionPeriodUnitsKeyword(RetentionPeriodUnits);
			}
		}

		/// <summary>
		/// Wraps a RestrictAccess value for the restrict-access combo; the shown text comes from
		/// the user-access keyword lookup.
		/// </summary>
		private class RestrictAccessComboboxItem
		{
			public RestrictAccess RestrictAccess { get; private set; }

			public RestrictAccessComboboxItem(RestrictAccess restrictAccess)
			{
				RestrictAccess = restrictAccess;
			}

			public override string ToString()
			{
				return SqlDatabase.GetUserAccessKeyword(RestrictAccess);
			}
		}

		/// <summary>
		/// Wraps a NonTransactedFileStreamAccess value for its combo; SetValue reads
		/// NonTransactedAccess back out of the selected item.
		/// </summary>
		private class NonTransactedAccessComboboxItem
		{
			public NonTransactedFileStreamAccess NonTransactedAccess { get; private set; }

			public NonTransactedAccessComboboxItem(NonTransactedFileStreamAccess access)
			{
				NonTransactedAccess = access;
			}

			public override string ToString()
			{
				return SqlDatabase.GetNonTransactedAccessString(NonTransactedAccess);
			}
		}

		/// <summary>
		/// Combo editor whose language list is read from the server through the connection given to
		/// ConnectionSupport.
		/// </summary>
		private class DefaultLanguageRepositoryItemComboBox : RepositoryItemComboBox
		{
			private IDataConnectionSupport connectionSupport;

			public IDataConnectionSupport ConnectionSupport
			{
				get
				{
					return connectionSupport;
				}
				// The list is rebuilt only when a different connection is assigned; assigning the
				// same one again keeps the loaded items and runs no query.
				set
				{
					if (connectionSupport != value)
					{
						// Items are cleared before the new connection is stored, so languages from
						// an earlier connection never mix with the new ones.
						Items.Clear();
						connectionSupport = value;
						InitializeDefaultLanguages();
					}
				}
			}

			/// <summary>
			/// Runs the default-languages query and adds one DefaultLanguageComboBoxItem per row,
			/// in the order the reader returns them.
			/// </summary>
			private void InitializeDefaultLanguages()
			{
				QueryHelper.ExecuteReader(ConnectionSupport, SqlMetadataSql.GetDefaultLanguagesSql(),
					delegate(IDataReader reader)
						{
							while (reader.Read())
							{
								// The "name" column becomes the value stored in the option, while
								// "alias" is only the text shown in the list.
								string name = reader.GetString(reader.GetOrdinal("name"));
								string alias = reader.GetString(reader.GetOrdinal("alias"));
								Items.Add(new DefaultLanguageComboBoxItem(name, alias));
							}
						});
			}
		}

		/// <summary>
		/// Pairs a language's stored name with its display alias; GetValue matches on LanguageName
		/// and SetValue writes LanguageName back.
		/// </summary>
		private class DefaultLanguageComboBoxItem
		{
			public string LanguageName { get; private set; }
			public string Alias { get; private set; }

			public DefaultLanguageComboBoxItem(string languageName, string languageAlias)
			{
				LanguageName = languageName;
				Alias = languageAlias;
			}

			/// <summary>
			/// The combo displays the alias rather than the name.
			/// </summary>
			public override string ToString()
			{
				return Alias;
			}
		}


		/// <summary>
		/// Generic combo item that keeps a model value next to its display text; it is used with
		/// string (recovery model), int (compatibility level) and bool (containment) values.
		/// </summary>
		private class CustomComboBoxItem<T>
		{
			public T Value { get; private set; }
			public string Description { get; private set; }
			public CustomComboBoxItem(string description, T value)
			{
				Description = description;
				Value = value;
			}

			public override string ToString()
			{
				return Description;
			}
		}

		/// <summary>
		/// Editor instances are created once in the constructor and reused for every call to
		/// GetEditor, so their item lists are shared state that GetEditor clears and refills.
		/// </summary>
		private RepositoryItemComboBox cbCollation;
		private RepositoryItemComboBox cbRecoveryModel;
		private RepositoryItemComboBox cbCompatibilityLevel;
		private RepositoryItemComboBox cbContainmentType;
		private RepositoryItemComboBox cbPageVerify;
		private RepositoryItemComboBox cbRetentionPeriodUnits;
		private RepositoryItemComboBox cbRestrictAccess;
		private RepositoryItemComboBox cbNontransactedAccess;
		/// <summary>
		/// The MinValue and MaxValue of each spin editor also serve as the clamp bounds in
		/// SetValue, so changing a range here changes the values written to the group.
		/// </summary>
		private RepositoryItemSpinEdit udRetentionPeriod;
		private RepositoryItemTextEdit edServiceBrokerInstance;
		private RepositoryItemTextEdit edFilestreamDirectoryName;
		private RepositoryItemSpinEdit udTwoDigitYearCutoff;
		/// <summary>
		/// Its item list is filled lazily by GetValue when it sets ConnectionSupport; GetEditor
		/// returns it without loading anything.
		/// </summary>
		private DefaultLanguageRepositoryItemComboBox cbDefaultLanguage;
		private RepositoryItemTextEdit edDefaultFulltextLanguage;
		private RepositoryItemComboBox cbLegacyCardinalityEstimation;
		private RepositoryItemComboBox cbLegacyCardinalityEstimationSecondary;
		private RepositoryItemSpinEdit udMaxDop;
		private RepositoryItemSpinEdit udMaxDopSecondary;
		private RepositoryItemComboBox cbParameterSniffing;
		private RepositoryItemComboBox cbParameterSniffingSecondary;
		private RepositoryItemComboBox cbQueryOptimizerHotfixes;
		private RepositoryItemComboBox cbQueryOptimizerHotfixesSecondary;
		private RepositoryItemTextEdit edActualOperationMode;
		private RepositoryItemComboBox cbRequestedOperationMode;
		private RepositoryItemSpinEdit udDataFlushInterval;
		private RepositoryItemComboBox cbStatisticsCollectionInterval;
		private RepositoryItemSpinEdit udMaxStorageSize;
		private RepositoryItemComboBox cbQueryStoreCaptureMode;
		private RepositoryItemComboBox cbSizeBasedCleanupMode;
		private RepositoryItemSpinEdit udStaleQueryThreshold;
		private RepositoryItemSpinEdit udMaxPlansPerQuery;

		/// <summary>
		/// Sets up all editors and wires the CustomDisplayText handlers; no item lists are filled
		/// here because GetEditor fills them on demand.
		/// </summary>
		public SqlDatabaseOptionGroupController()
		{
			cbCollation = new RepositoryItemComboBox();
			// DisableTextEditor stops typing in the combo, so the value can only be one of the
			// listed items; SetValue relies on this when it casts the selected value to an item
			// type.
			cbCollation.TextEditStyle = TextEditStyles.DisableTextEditor;
			cbCollation.CustomDisplayText += CbCollation_CustomDisplayText;
			
			cbRecoveryModel = new RepositoryItemComboBox();
			cbRecoveryModel.TextEditStyle = TextEditStyles.DisableTextEditor;
			cbRecoveryModel.CustomDisplayText += CbRecoveryModel_CustomDisplayText;
			
			cbCompatibilityLevel = new RepositoryItemComboBox(); 
			cbCompatibilityLevel.TextEditStyle = TextEditStyles.DisableTextEditor;
			cbCompatibilityLevel.CustomDisplayText += CbCompatibilityLevel_CustomDisplayText;
			
			cbContainmentType = new RepositoryItemComboBox();
			cbContainmentType.TextEditStyle = TextEditStyles.DisableTextEditor;
			cbContainmentType.CustomDisplayText += CbContainmentType_CustomDisplayText;
			
			cbPageVerify = new RepositoryItemComboBox();
			// Lets the drop-down open while the editor is read-only, so the choices can still be
			// viewed when the option is disabled.
			cbPageVerify.AllowDropDownWhenReadOnly = DefaultBoolean.True;
			cbPageVerify.TextEditStyle = TextEditStyles.DisableTextEditor;
			cbPageVerify.CustomDisplayText += new CustomDisplayTextEventHandler(cbPageVerify_CustomDisplayText);

			edServiceBrokerInstance = new RepositoryItemTextEdit();
			// The service broker instance is shown but never edited here; IsEnabled also reports
			// it as disabled.
			edServiceBrokerInstance.ReadOnly = true;

			udRetentionPeriod = new RepositoryItemSpinEdit();
			// The regex mask accepts digits only, so a minus sign cannot be typed; SetValue still
			// clamps the value to MinValue and MaxValue.
			udRetentionPeriod.Mask.EditMask = @"\d+";
			udRetentionPeriod.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			udRetentionPeriod.MaxValue = int.MaxValue;
			// Retention period must be at least 1, so SetValue turns an entered 0 into 1.
			udRetentionPeriod.MinValue = 1;

			cbRetentionPeriodUnits = new RepositoryItemComboBox();
			cbRetentionPeriodUnits.AllowDropDownWhenReadOnly = DefaultBoolean.True;
			cbRetentionPeriodUnits.TextEditStyle = TextEditStyles.DisableTextEditor;
			cbRetentionPeriodUnits.CustomDisplayText += new CustomDisplayTextEventHandler(cbRetentionPeriodUnits_CustomDisplayText);

			cbRestrictAccess = new RepositoryItemComboBox();
			cbRestrictAccess.AllowDropDownWhenReadOnly = DefaultBoolean.True;
			cbRestrictAccess.TextEditStyle = TextEditStyles.DisableTextEditor;
			cbRestrictAccess.CustomDisplayText += new CustomDisplayTextEventHandler(cbRestrictAccess_CustomDisplayText);

			cbNontransactedAccess = new RepositoryItemComboBox();
			cbNontransactedAccess.AllowDropDownWhenReadOnly = DefaultBoolean.True;
			cbNontransactedAccess.TextEditStyle = TextEditStyles.DisableTextEditor;
			cbNontransactedAccess.CustomDisplayText += new CustomDisplayTextEventHandler(cbNontransactedAccess_CustomDisplayText);

			edFilestreamDirectoryName = new RepositoryItemTextEdit();

			udTwoDigitYearCutoff = new RepositoryItemSpinEdit();
			udTwoDigitYearCutoff.Mask.EditMask = @"\d+";
			udTwoDigitYearCutoff.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			// The year cutoff is limited to the range 1753 to 9999, and SetValue clamps any typed
			// value into that range.
			udTwoDigitYearCutoff.MaxValue = 9999;
			udTwoDigitYearCutoff.MinValue = 1753;

			cbDefaultLanguage = new DefaultLanguageRepositoryItemComboBox();
			cbDefaultLanguage.TextEditStyle = TextEditStyles.DisableTextEditor;

			edDefaultFulltextLanguage = new RepositoryItemTextEdit();

			cbLegacyCardinalityEstimation = new RepositoryItemComboBox();
			cbLegacyCardinalityEstimation.TextEditStyle = TextEditStyles.DisableTextEditor;

			cbLegacyCardinalityEstimationSecondary = new RepositoryItemComboBox();
			cbLegacyCardinalityEstimationSecondary.TextEditStyle = TextEditStyles.DisableTextEditor;

			udMaxDop = new RepositoryItemSpinEdit();
			udMaxDop.Mask.EditMask = @"\d+";
			udMaxDop.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			udMaxDop.MaxValue = int.MaxValue;
			// Zero is allowed for MaxDop and for the other spin editors below, unlike the
			// retention period.
			udMaxDop.MinValue = 0;

			udMaxDopSecondary = new RepositoryItemSpinEdit();
			udMaxDopSecondary.Mask.EditMask = @"\d+";
			udMaxDopSecondary.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			udMaxDopSecondary.MaxValue = int.MaxValue;
			udMaxDopSecondary.MinValue = 0;

			cbParameterSniffing = new RepositoryItemComboBox();
			cbParameterSniffing.TextEditStyle = TextEditStyles.DisableTextEditor;

			cbParameterSniffingSecondary = new RepositoryItemComboBox();
			cbParameterSniffingSecondary.TextEditStyle = TextEditStyles.DisableTextEditor;

			cbQueryOptimizerHotfixes = new RepositoryItemComboBox();
			cbQueryOptimizerHotfixes.TextEditStyle = TextEditStyles.DisableTextEditor;

			cbQueryOptimizerHotfixesSecondary = new RepositoryItemComboBox();
			cbQueryOptimizerHotfixesSecondary.TextEditStyle = TextEditStyles.DisableTextEditor;

			edActualOperationMode = new RepositoryItemTextEdit();

			cbRequestedOperationMode = new RepositoryItemComboBox();
			cbRequestedOperationMode.TextEditStyle = TextEditStyles.DisableTextEditor;

			udDataFlushInterval = new RepositoryItemSpinEdit();
			udDataFlushInterval.Mask.EditMask = @"\d+";
			udDataFlushInterval.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			udDataFlushInterval.MaxValue = int.MaxValue;
			udDataFlushInterval.MinValue = 0;

			cbStatisticsCollectionInterval = new RepositoryItemComboBox();
			cbStatisticsCollectionInterval.TextEditStyle = TextEditStyles.DisableTextEditor;

			udMaxStorageSize = new RepositoryItemSpinEdit();
			udMaxStorageSize.Mask.EditMask = @"\d+";
			udMaxStorageSize.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			udMaxStorageSize.MaxValue = int.MaxValue;
			udMaxStorageSize.MinValue = 0;

			cbQueryStoreCaptureMode = new RepositoryItemComboBox();
			cbQueryStoreCaptureMode.TextEditStyle = TextEditStyles.DisableTextEditor;

			cbSizeBasedCleanupMode = new RepositoryItemComboBox();
			cbSizeBasedCleanupMode.TextEditStyle = TextEditStyles.DisableTextEditor;

			udStaleQueryThreshold = new RepositoryItemSpinEdit();
			udStaleQueryThreshold.Mask.EditMask = @"\d+";
			udStaleQueryThreshold.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			udStaleQueryThreshold.MaxValue = int.MaxValue;
			udStaleQueryThreshold.MinValue = 0;

			udMaxPlansPerQuery = new RepositoryItemSpinEdit();
			udMaxPlansPerQuery.Mask.EditMask = @"\d+";
			udMaxPlansPerQuery.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			udMaxPlansPerQuery.MaxValue = int.MaxValue;
			udMaxPlansPerQuery.MinValue = 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetName(object context, IOptionGroup group, string name)
		{
			// Always null for every option name.
			return null;
		}

		/// <summary>
		/// Maps each option name to its localized caption; a name not in this list gets null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetDisplayText(object context, IOptionGroup group, string name)
		{
			switch (name)
			{
				case "Collation": return MsSqlSR.DatabaseOption_CollationOption;
				case "RecoveryModel": return MsSqlSR.DatabaseOption_RecoveryModelOption;
				case "CompatibilityLevel": return MsSqlSR.DatabaseOption_CompatibilityLevelOption;
				case "ContainmentType": return MsSqlSR.DatabaseOption_ContainmentTypeOption;
				case "IsReadOnly": return MsSqlSR.DatabaseOption_IsReadOnlyOption;
				case "IsEncrypted": return MsSqlSR.DatabaseOption_IsEncryptedOption;
				case "RestrictAccess": return MsSqlSR.DatabaseOption_RestrictAccessOption;
				case "IsAutoClose": return MsSqlSR.DatabaseOption_IsAutoCloseOption;
				case "IsAutoCreateStats": return MsSqlSR.DatabaseOption_IsAutoCreateStatsOption;
				case "IsAutoShrink": return MsSqlSR.DatabaseOption_IsAutoShrinkOption;
				case "IsAutoUpdateStats": return MsSqlSR.DatabaseOption_IsAutoUpdateStatsOption;
				case "IsAutoUpdateStatsAsync": return MsSqlSR.DatabaseOption_IsAutoUpdateStatsAsyncOption;
				case "IsCursorCloseOnCommit": return MsSqlSR.DatabaseOption_IsCursorCloseOnCommitOption;
				case "IsCursorDefault": return MsSqlSR.DatabaseOption_IsCursorDefaultOption;
				case "IsFulltextEnabled": return MsSqlSR.DatabaseOption_IsFulltextEnabledOption;
				case "FilestreamDirectoryName": return MsSqlSR.DatabaseOption_FilestreamDirectoryNameOption;
				case "NonTransactedAccess": return MsSqlSR.DatabaseOption_NonTransactedAccess;
				case "PageVerify": return MsSqlSR.DatabaseOption_PageVerifyOption;
				case "IsBrokerEnabled": return MsSqlSR.DatabaseOption_IsBrokerEnabledOption;
				case "IsHonorBrokerPriorityEnabled": return MsSqlSR.DatabaseOption_IsHonorBrokerPriorityEnabledOption;
				case "ServiceBrokerInstance": return MsSqlSR.DatabaseOption_ServiceBrokerInstanceOption;
				case "IsChangeTracking": return MsSqlSR.DatabaseOption_IsChangeTrackingOption;
				case "RetentionPeriod": return MsSqlSR.DatabaseOption_RetentionPeriodOption;
				case "RetentionPeriodUnits": return MsSqlSR.DatabaseOption_RetentionPeriodUnitsOption;
				case "IsAutoCleanup": return MsSqlSR.DatabaseOption_IsAutoCleanupOption;
				case "DefaultLanguage": return MsSqlSR.DatabaseOption_DefaultLanguageOption;
				case "DefaultFulltextLanguage": return MsSqlSR.DatabaseOption_DefaultFulltextLanguageOption;
				case "NestedTriggersEnabled": return MsSqlSR.DatabaseOption_NestedTriggersEnabledOption;
				case "TransformNoiseWords": return MsSqlSR.DatabaseOption_TransformNoiseWordsOption;
				case "TwoDigitYearCutoff": return MsSqlSR.DatabaseOption_TwoDigitYearCutoffOption;
				case "IsSnapshotIsolation": return MsSqlSR.DatabaseOption_IsSnapshotIsolationOption;
				case "IsAnsiNullDefault": return MsSqlSR.DatabaseOption_IsAnsiNullDefaultOption;
				case "IsAnsiNulls": return MsSqlSR.DatabaseOption_IsAnsiNullsOption;
				case "IsAnsiPadding": return MsSqlSR.DatabaseOption_IsAnsiPaddingOption;
				case "IsAnsiWarnings": return MsSqlSR.DatabaseOption_IsAnsiWarningsOption;
				case "IsArithabort": return MsSqlSR.DatabaseOption_IsArithabortOption;
				case "IsConcatNullYieldsNull": return MsSqlSR.DatabaseOption_IsConcatNullYieldsNullOption;
				case "IsDateCorrelation": return MsSqlSR.DatabaseOption_IsDateCorrelationOption;
				case "IsReadCommitedSnapshot": return MsSqlSR.DatabaseOption_IsReadCommitedSnapshotOption;
				case "IsNumericRoundabort": return MsSqlSR.DatabaseOption_IsNumericRoundabortOption;
				case "IsParameterizationForced": return MsSqlSR.DatabaseOption_IsParameterizationForcedOption;
				case "IsQuotedIdentifier": return MsSqlSR.DatabaseOption_IsQuotedIdentifierOption;
				case "IsRecursiveTriggers": return MsSqlSR.DatabaseOption_IsRecursiveTriggersOption;
				case "Trustworthy": return MsSqlSR.DatabaseOption_TrustworthyOption;
				case "LegacyCardinalityEstimation": return MsSqlSR.DatabaseOption_LegacyCardinalityEstimationOption;
				case "LegacyCardinalityEstimationSecondary": return MsSqlSR.DatabaseOption_LegacyCardinalityEstimationSecondaryOption;
				case "MaxDop": return MsSqlSR.DatabaseOption_MaxDopOption;
				case "MaxdopSecondary": return MsSqlSR.DatabaseOption_MaxdopSecondaryOption;
				case "ParameterSniffing": return MsSqlSR.DatabaseOption_ParameterSniffingOption;
				case "ParameterSniffingSecondary": return MsSqlSR.DatabaseOption_ParameterSniffingSecondaryOption;
				case "QueryOptimizerHotfixes": return MsSqlSR.DatabaseOption_QueryOptimizerHotfixesOption;
				case "QueryOptimizerHotfixesSecondary": return MsSqlSR.DatabaseOption_QueryOptimizerHotfixesSecondaryOption;
				case "ActualOperationMode": return MsSqlSR.DatabaseOption_ActualOperationModeOption;
				case "RequestedOperationMode": return MsSqlSR.DatabaseOption_RequestedOperationModeOption;
				case "DataFlushInterval": return MsSqlSR.DatabaseOption_DataFlushIntervalOption;
				case "StatisticsCollectionInterval": return MsSqlSR.DatabaseOption_StatisticsCollectionIntervalOption;
				case "MaxStorageSize": return MsSqlSR.DatabaseOption_MaxStorageSizeOption;
				case "QueryStoreCaptureMode": return MsSqlSR.DatabaseOption_QueryStoreCaptureModeOption;
				case "SizeBasedCleanupMode": return MsSqlSR.DatabaseOption_SizeBasedCleanupModeOption;
				case "StaleQueryThreshold": return MsSqlSR.DatabaseOption_StaleQueryThresholdOption;
				case "MaxPlansPerQuery": return MsSqlSR.DatabaseOption_MaxPlansPerQueryOption;
				default: return null;
			}
		}

		/// <summary>
		/// Returns the localized help text for each option name, using the same set of names as
		/// GetDisplayText; unknown names get null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetDescription(object context, IOptionGroup group, string name)
		{
			switch (name)
			{
				case "Collation": return MsSqlSR.DatabaseOptionDescription_CollationOption;
				case "RecoveryModel": return MsSqlSR.DatabaseOptionDescription_RecoveryModelOption;
				case "CompatibilityLevel": return MsSqlSR.DatabaseOptionDescription_CompatibilityLevelOption;
				case "ContainmentType": return MsSqlSR.DatabaseOptionDescription_ContainmentTypeOption;
				case "IsReadOnly": return MsSqlSR.DatabaseOptionDescription_IsReadOnlyOption;
				case "IsEncrypted": return MsSqlSR.DatabaseOptionDescription_IsEncryptedOption;
				case "RestrictAccess": return MsSqlSR.DatabaseOptionDescription_RestrictAccessOption;
				case "IsAutoClose": return MsSqlSR.DatabaseOptionDescription_IsAutoCloseOption;
				case "IsAutoCreateStats": return MsSqlSR.DatabaseOptionDescription_IsAutoCreateStatsOption;
				case "IsAutoShrink": return MsSqlSR.DatabaseOptionDescription_IsAutoShrinkOption;
				case "IsAutoUpdateStats": return MsSqlSR.DatabaseOptionDescription_IsAutoUpdateStatsOption;
				case "IsAutoUpdateStatsAsync": return MsSqlSR.DatabaseOptionDescription_IsAutoUpdateStatsAsyncOption;
				case "IsCursorCloseOnCommit": return MsSqlSR.DatabaseOptionDescription_IsCursorCloseOnCommitOption;
				case "IsCursorDefault": return MsSqlSR.DatabaseOptionDescription_IsCursorDefaultOption;
				case "IsFulltextEnabled": return MsSqlSR.DatabaseOptionDescription_IsFulltextEnabledOption;
				case "FilestreamDirectoryName": return MsSqlSR.DatabaseOptionDescription_FilestreamDirectoryNameOption;
				case "NonTransactedAccess": return MsSqlSR.DatabaseOptionDescription_NonTransactedAccess;
				case "PageVerify": return MsSqlSR.DatabaseOptionDescription_PageVerifyOption;
				case "IsBrokerEnabled": return MsSqlSR.DatabaseOptionDescription_IsBrokerEnabledOption;
				case "IsHonorBrokerPriorityEnabled": return MsSqlSR.DatabaseOptionDescription_IsHonorBrokerPriorityEnabledOption;
				case "ServiceBrokerInstance": return MsSqlSR.DatabaseOptionDescription_ServiceBrokerInstanceOption;
				case "IsChangeTracking": return MsSqlSR.DatabaseOptionDescription_IsChangeTrackingOption;
				case "RetentionPeriod": return MsSqlSR.DatabaseOptionDescription_RetentionPeriodOption;
				case "RetentionPeriodUnits": return MsSqlSR.DatabaseOptionDescription_RetentionPeriodUnitsOption;
				case "IsAutoCleanup": return MsSqlSR.DatabaseOptionDescription_IsAutoCleanupOption;
				case "DefaultLanguage": return MsSqlSR.DatabaseOptionDescription_DefaultLanguageOption;
				case "DefaultFulltextLanguage": return MsSqlSR.DatabaseOptionDescription_DefaultFulltextLanguageOption;
				case "NestedTriggersEnabled": return MsSqlSR.DatabaseOptionDescription_NestedTriggersEnabledOption;
				case "TransformNoiseWords": return MsSqlSR.DatabaseOptionDescription_TransformNoiseWordsOption;
				case "TwoDigitYearCutoff": return MsSqlSR.DatabaseOptionDescription_TwoDigitYearCutoffOption;
				case "IsSnapshotIsolation": return MsSqlSR.DatabaseOptionDescription_IsSnapshotIsolationOption;
				case "IsAnsiNullDefault": return MsSqlSR.DatabaseOptionDescription_IsAnsiNullDefaultOption;
				case "IsAnsiNulls": return MsSqlSR.DatabaseOptionDescription_IsAnsiNullsOption;
				case "IsAnsiPadding": return MsSqlSR.DatabaseOptionDescription_IsAnsiPaddingOption;
				case "IsAnsiWarnings": return MsSqlSR.DatabaseOptionDescription_IsAnsiWarningsOption;
				case "IsArithabort": return MsSqlSR.DatabaseOptionDescription_IsArithabortOption;
				case "IsConcatNullYieldsNull": return MsSqlSR.DatabaseOptionDescription_IsConcatNullYieldsNullOption;
				case "IsDateCorrelation": return MsSqlSR.DatabaseOptionDescription_IsDateCorrelationOption;
				case "IsReadCommitedSnapshot": return MsSqlSR.DatabaseOptionDescription_IsReadCommitedSnapshotOption;
				case "IsNumericRoundabort": return MsSqlSR.DatabaseOptionDescription_IsNumericRoundabortOption;
				case "IsParameterizationForced": return MsSqlSR.DatabaseOptionDescription_IsParameterizationForcedOption;
				case "IsQuotedIdentifier": return MsSqlSR.DatabaseOptionDescription_IsQuotedIdentifierOption;
				case "IsRecursiveTriggers": return MsSqlSR.DatabaseOptionDescription_IsRecursiveTriggersOption;
				case "Trustworthy": return MsSqlSR.DatabaseOptionDescription_TrustworthyOption;
				case "LegacyCardinalityEstimation": return MsSqlSR.DatabaseOptionDescription_LegacyCardinalityEstimationOption;
				case "LegacyCardinalityEstimationSecondary": return MsSqlSR.DatabaseOptionDescription_LegacyCardinalityEstimationSecondaryOption;
				case "MaxDop": return MsSqlSR.DatabaseOptionDescription_MaxDopOption;
				case "MaxdopSecondary": return MsSqlSR.DatabaseOptionDescription_MaxdopSecondaryOption;
				case "ParameterSniffing": return MsSqlSR.DatabaseOptionDescription_ParameterSniffingOption;
				case "ParameterSniffingSecondary": return MsSqlSR.DatabaseOptionDescription_ParameterSniffingSecondaryOption;
				case "QueryOptimizerHotfixes": return MsSqlSR.DatabaseOptionDescription_QueryOptimizerHotfixesOption;
				case "QueryOptimizerHotfixesSecondary": return MsSqlSR.DatabaseOptionDescription_QueryOptimizerHotfixesSecondaryOption;
				case "ActualOperationMode": return MsSqlSR.DatabaseOptionDescription_ActualOperationModeOption;
				case "RequestedOperationMode": return MsSqlSR.DatabaseOptionDescription_RequestedOperationModeOption;
				case "DataFlushInterval": return MsSqlSR.DatabaseOptionDescription_DataFlushIntervalOption;
				case "StatisticsCollectionInterval": return MsSqlSR.DatabaseOptionDescription_StatisticsCollectionIntervalOption;
				case "MaxStorageSize": return MsSqlSR.DatabaseOptionDescription_MaxStorageSizeOption;
				case "QueryStoreCaptureMode": return MsSqlSR.DatabaseOptionDescription_QueryStoreCaptureModeOption;
				case "SizeBasedCleanupMode": return MsSqlSR.DatabaseOptionDescription_SizeBasedCleanupModeOption;
				case "StaleQueryThreshold": return MsSqlSR.DatabaseOptionDescription_StaleQueryThresholdOption;
				case "MaxPlansPerQuery": return MsSqlSR.DatabaseOptionDescription_MaxPlansPerQueryOption;
				default: return null;
			}
		}

		/// <summary>
		/// Decides whether an option can be edited right now; names not listed are always enabled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsEnabled(object context, IOptionGroup group, string name)
		{
			switch (name)
			{
				case "IsHonorBrokerPriorityEnabled":
				case "ServiceBrokerInstance":
				case "IsEncrypted":
				case "Trustworthy":
				case "ActualOperationMode":
					// These options are always read-only in this editor.
					return false;
				case "RetentionPeriod":
				case "RetentionPeriodUnits":
				case "IsAutoCleanup":
					// The change-tracking settings can be edited only while change tracking is
					// switched on in the same group, so turning it off greys them out.
					return ((SqlDatabaseOptionGroup)group).IsChangeTracking;
				case "DefaultLanguage":
				case "DefaultFulltextLanguage":
				case "NestedTriggersEnabled":
				case "TransformNoiseWords":
				case "TwoDigitYearCutoff":
					// The language, trigger, noise-word and year-cutoff settings follow the
					// database's Containment flag and are editable only when it is true.
					return ((SqlDatabaseOptionGroup)group).Database.Containment;
				case "DataFlushInterval":
				case "StatisticsCollectionInterval":
				case "MaxStorageSize":
				case "QueryStoreCaptureMode":
				case "SizeBasedCleanupMode":
				case "StaleQueryThreshold":
				case "MaxPlansPerQuery":
					// Query store tuning values are editable only while the database reports query
					// store as on.
					return ((SqlDatabaseOptionGroup)group).Database.IsQueryStoreOn;
				default: return true;
			}
		}

		/// <summary>
		/// Hides options the connected server does not support, mostly by asking the server
		/// information for a named capability; unlisted names are always visible.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsVisible(object context, IOptionGroup group, string name)
		{
			switch (name)
			{
				case "ContainmentType":
					// The server information object is cast to IPropertyProvider so a capability
					// can be asked for by name; the same pattern repeats in the cases below.
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsContainment");
				case "IsFulltextEnabled":
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsFullTextEnabledChange");
				case "FilestreamDirectoryName":
				case "NonTransactedAccess":
					// These two options are shown only when the server version number is at least
					// 11000000.
					return ((SqlDatabaseOptionGroup)group).Database.ServerInformation.ServerVersionNumber >= 11000000;
				case "IsEncrypted":
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsDatabaseEncryption");
				case "IsBrokerEnabled":
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsServiceBroker");
				case "ServiceBrokerInstance":
					// The instance identifier is also hidden for a database that has not been
					// created yet, even when the server supports the broker.
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsServiceBroker") && !((SqlDatabaseOptionGroup)group).Database.IsNotCreated;
				case "IsHonorBrokerPriorityEnabled":
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsHonorBrokerPriority");
				case "IsChangeTracking":
				case "RetentionPeriod":
				case "RetentionPeriodUnits":
				case "IsAutoCleanup":
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsChangeTracking");
				case "DefaultLanguage":
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsDefaultLanguage");
				case "DefaultFulltextLanguage":
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsDefaultFulltextLanguage");
				case "NestedTriggersEnabled":
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsNestedTriggers");
				case "TransformNoiseWords":
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsTransformNoiseWords");
				case "TwoDigitYearCutoff":
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsTwoDigitYearCutoff");
				case "LegacyCardinalityEstimation":
				case "LegacyCardinalityEstimationSecondary":
				case "MaxDop":
				case "MaxdopSecondary":
				case "ParameterSniffing":
				case "ParameterSniffingSecondary":
				case "QueryOptimizerHotfixes":
				case "QueryOptimizerHotfixesSecondary":
					// All eight scoped-configuration options, primary and secondary, appear or
					// disappear together on one capability.
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("ScopedConfiguration");
				case "ActualOperationMode":
				case "RequestedOperationMode":
				case "DataFlushInterval":
				case "StatisticsCollectionInterval":
				case "MaxStorageSize":
				case "QueryStoreCaptureMode":
				case "SizeBasedCleanupMode":
				case "StaleQueryThreshold":
				case "MaxPlansPerQuery":
					// All query store options share the QueryStore capability, including the
					// read-only actual operation mode.
					return ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("QueryStore");
				default:
					return true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool HasSpecialEditor(object context, IOptionGroup group, string name)
		{
			// No option uses a special editor, so Edit is never expected to open anything.
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object GetDefaultValue(object context, IOptionGroup group, string name)
		{
			// Defaults come straight from the option group without conversion.
			return group.GetDefaultValue(name);
		}

		/// <summary>
		/// Returns the group's value unchanged, except for DefaultLanguage, where the stored name
		/// is swapped for the matching combo item so the editor can select it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object GetValue(object context, IOptionGroup group, string name)
		{
			object value = group.GetValue(name);

			if (name == "DefaultLanguage")
			{
				string defaultLanguageName = value as string;
				// Assigning the connection loads the language list on the first call or after the
				// connection changes; this is the only place the list is filled.
				cbDefaultLanguage.ConnectionSupport = ((SqlDatabaseOptionGroup) group).Database.ConnectionSupport;
				// Compares names with the invariant culture, which is case-sensitive, so "English"
				// would not match a stored "english".
				foreach (object item in cbDefaultLanguage.Items)
				{
					if (string.Equals(((DefaultLanguageComboBoxItem) item).LanguageName, defaultLanguageName,
					                  StringComparison.InvariantCulture))
						return item;
				}
				// A stored language name that matches no item from the server query throws here
				// instead of returning the raw string.
				throw new ArgumentException(string.Format("Can't find language item for language '{0}'", defaultLanguageName));
			}

			return value;
		}

		/// <summary>
		/// Converts the editor's value back into the model type for each option and then writes it
		/// to the group; it reports success in every case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetValue(object context, IOptionGroup group, string name, object value, IList<string> optionsToRefresh)
		{
			// Options not listed in the switch, such as the ON/OFF keyword combos and the
			// collation list, are written exactly as the editor returns them.
			object actualValue = value;
			switch (name)
			{
				case "CompatibilityLevel":
					// The cast assumes the combo only ever hands back its own item type, which
					// holds because typing is disabled in these combos.
					actualValue = ((CustomComboBoxItem<int>) value).Value;
					break;
				case "RecoveryModel":
					actualValue = ((CustomComboBoxItem<string>) value).Value;
					break;
				case "ContainmentType":
					actualValue = ((CustomComboBoxItem<bool>) value).Value;
					break;
				case "PageVerify":
					actualValue = ((PageVerifyComboboxItem) value).PageVerification;
					break;
				case "RetentionPeriodUnits":
					actualValue = ((RetentionPeriodUnitsComboboxItem) value).RetentionPeriodUnits;
					break;
				case "RetentionPeriod":
					// For example, an entered "0" becomes 1 because MinValue is 1, and an empty
					// entry also becomes 1.
					actualValue = GetValidValue(value, (int) udRetentionPeriod.MinValue, (int) udRetentionPeriod.MaxValue);
					break;
				case "RestrictAccess":
					actualValue = ((RestrictAccessComboboxItem) value).RestrictAccess;
					break;
				case "NonTransactedAccess":
					actualValue = ((NonTransactedAccessComboboxItem) value).NonTransactedAccess;
					break;
				case "FilestreamDirectoryName":
					// Characters not allowed in file names are each replaced by "_", so "a/b" is
					// stored as "a_b".
					actualValue = FileUtils.ReplaceInvalidCharacters((string)value, Path.GetInvalidFileNameChars(), "_");
					break;
				case "TwoDigitYearCutoff":
					// For example, "1500" becomes 1753 and "12000" becomes 9999.
					actualValue = GetValidValue(value, (int) udTwoDigitYearCutoff.MinValue, (int) udTwoDigitYearCutoff.MaxValue);
					break;
				case "DefaultLanguage":
					// Only the language name is stored; the alias stays in the combo.
					actualValue = ((DefaultLanguageComboBoxItem) value).LanguageName;
					break;
				case "DataFlushInterval":
					actualValue = GetValidValue(value, (int) udDataFlushInterval.MinValue, (int) udDataFlushInterval.MaxValue);
					break;
				case "MaxDop":
					actualValue = GetValidValue(value, (int) udMaxDop.MinValue, (int) udMaxDop.MaxValue);
					break;
				case "MaxdopSecondary":
					actualValue = GetValidValue(value, (int) udMaxDopSecondary.MinValue, (int) udMaxDopSecondary.MaxValue);
					break;
				case "MaxStorageSize":
					actualValue = GetValidValue(value, (int) udMaxStorageSize.MinValue, (int) udMaxStorageSize.MaxValue);
					break;
				case "StaleQueryThreshold":
					actualValue = GetValidValue(value, (int)udStaleQueryThreshold.MinValue, (int)udStaleQueryThreshold.MaxValue);
					break;
				case "MaxPlansPerQuery":
					actualValue = GetValidValue(value, (int)udMaxPlansPerQuery.MinValue, (int)udMaxPlansPerQuery.MaxValue);
					break;
			}
			// Every option, converted or not, goes through the group's own SetValue.
			group.SetValue(name, actualValue);
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Edit(object context, IOptionGroup group, string name, IList<string> optionsToRefresh)
		{
			// Always returns false for every option.
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnValueChanging(object context, IOptionGroup group, string name, object newValue, IList<string> optionsToRefresh)
		{
			// Every proposed change is accepted.
			return true;
		}

		/// <summary>
		/// Returns the shared editor for an option, first rebuilding its item list when it has one;
		/// unknown names get null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RepositoryItem GetEditor(object context, IOptionGroup group, string name)
		{
			var database = (SqlDatabaseOptionGroup)group;
			switch (name)
			{
				case "Collation":
					// Lists are cleared before refilling because the same editor instance is
					// returned on every call, and adding again would duplicate the items.
					cbCollation.Items.Clear();
					// The collation names come from the server information's "Collations"
					// property, which is cast to an object array.
					cbCollation.Items.AddRange((object[])database.Database.ServerInformation.GetProperty("Collations"));
					return cbCollation;
				case "RecoveryModel":
					cbRecoveryModel.Items.Clear();
					cbRecoveryModel.Items.Add(new CustomComboBoxItem<string>(GetRecoveryModelDisplayText("FULL"), "FULL"));
					cbRecoveryModel.Items.Add(new CustomComboBoxItem<string>(GetRecoveryModelDisplayText("SIMPLE"), "SIMPLE"));
					cbRecoveryModel.Items.Add(new CustomComboBoxItem<string>(GetRecoveryModelDisplayText("BULK_LOGGED"), "BULK_LOGGED"));
					return cbRecoveryModel;
				case "CompatibilityLevel":
					cbCompatibilityLevel.Items.Clear();
					// The choices depend on the server's own compatibility level: 90 offers 80 and
					// 90, 100 offers 80 to 100, 110 offers 90 to 110, 120 offers 100 to 120, 130
					// offers 100 to 130.
					int currentCompatibilityLevel = SqlDatabase.GetCompatibilityLevel(database.Database.ServerInformation);
					if (currentCompatibilityLevel <= 100)
					{
						if (currentCompatibilityLevel == 90) //SQL Server 2005 
						{
							cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(80), 80));
							cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(90), 90));
						}
						else if (currentCompatibilityLevel == 100) //SQL Server 2008
						{
							cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(80), 80));
							cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(90), 90));
							cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(100), 100));
						}
						else
						{
							// Any other level of 100 or below, such as 0 or 80, falls here and
							// gets the full 100 to 140 list.
							cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(100), 100));
							cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(110), 110));
							cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(120), 120));
							cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(130), 130));
							cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(140), 140));
						}
					}
					else if (currentCompatibilityLevel == 110) //SQL Server 2012
					{
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(90), 90));
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(100), 100));
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(110), 110));
					}
					else if (currentCompatibilityLevel == 120) //SQL Server 2014
					{
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(100), 100));
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(110), 110));
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(120), 120));
					}
					else if (currentCompatibilityLevel == 130) //SQL Server 2016
					{
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(100), 100));
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(110), 110));
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(120), 120));
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(130), 130));
					}
					else
					{ 
						// Every level above 100 not matched above, for instance 140, gets 100
						// through 140.
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(100), 100));
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(110), 110));
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(120), 120));
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(130), 130));
						cbCompatibilityLevel.Items.Add(new CustomComboBoxItem<int>(GetCompatibilityLevelDisplayText(140), 140));
					}
					return cbCompatibilityLevel;
				case "ContainmentType":
					cbContainmentType.Items.Clear();
					cbContainmentType.Items.Add(new CustomComboBoxItem<bool>(GetContainmentTypeDisplayText(true), true));
					cbContainmentType.Items.Add(new CustomComboBoxItem<bool>(GetContainmentTypeDisplayText(false), false));
					return cbContainmentType;
				case "FilestreamDirectoryName": return edFilestreamDirectoryName;
				case "NonTransactedAccess":
					cbNontransactedAccess.Items.Clear();
					// One item per enum member, in the order Enum.GetValues returns them, which is
					// the order of the members' underlying values.
					foreach (NonTransactedFileStreamAccess access in Enum.GetValues(typeof(NonTransactedFileStreamAccess)))
					{
						cbNontransactedAccess.Items.Add(new NonTransactedAccessComboboxItem(access));
					}
					return cbNontransactedAccess;
				case "RestrictAccess":
					cbRestrictAccess.Items.Clear();
					foreach (RestrictAccess access in Enum.GetValues(typeof(RestrictAccess)))
					{
						cbRestrictAccess.Items.Add(new RestrictAccessComboboxItem(access));
					}
					return cbRestrictAccess;
				case "PageVerify":
					// When the server lacks the checksum capability, Checksum is left out of the
					// list and every other verification kind is still offered.
					bool hasChecksumPageVerify = ((IPropertyProvider)((SqlDatabaseOptionGroup)group).Database.ServerInformation).IsPropertySupported("SupportsChecksumPageVerify");
					cbPageVerify.Items.Clear();
					foreach (PageVerification verification in Enum.GetValues(typeof(PageVerification)))
					{
						if (verification != PageVerification.Checksum || hasChecksumPageVerify)
						{
							cbPageVerify.Items.Add(new PageVerifyComboboxItem(verification));
						}
					}
					return cbPageVerify;
				case "ServiceBrokerInstance": return edServiceBrokerInstance;
				case "RetentionPeriod": return udRetentionPeriod;
				case "RetentionPeriodUnits":
					cbRetentionPeriodUnits.Items.Clear();
					foreach (RetentionPeriodUnit unit in Enum.GetValues(typeof(RetentionPeriodUnit)))
					{
						cbRetentionPeriodUnits.Items.Add(new RetentionPeriodUnitsComboboxItem(unit));
					}
					return cbRetentionPeriodUnits;
				// Its items are whatever the last GetValue call for DefaultLanguage loaded.
				case "DefaultLanguage": return cbDefaultLanguage;
				case "DefaultFulltextLanguage": return edDefaultFulltextLanguage;
				case "TwoDigitYearCutoff": return udTwoDigitYearCutoff;
				case "LegacyCardinalityEstimation":
					cbLegacyCardinalityEstimation.Items.Clear();
					// These keyword combos store the selected string itself, since SetValue has no
					// case for them.
					cbLegacyCardinalityEstimation.Items.AddRange(new object[] { "OFF", "ON" });
					return cbLegacyCardinalityEstimation;
				case "LegacyCardinalityEstimationSecondary":
					cbLegacyCardinalityEstimationSecondary.Items.Clear();
					// The secondary variants add PRIMARY as a third choice next to OFF and ON.
					cbLegacyCardinalityEstimationSecondary.Items.AddRange(new object[] {"OFF", "ON", "PRIMARY"});
					return cbLegacyCardinalityEstimationSecondary;
				case "MaxDop": return udMaxDop;
				case "MaxdopSecondary": return udMaxDopSecondary;
				case "ParameterSniffing":
					cbParameterSniffing.Items.Clear();
					cbParameterSniffing.Items.AddRange(new object[] { "OFF", "ON" });
					return cbParameterSniffing;
				case "ParameterSniffingSecondary":
					cbParameterSniffingSecondary.Items.Clear();
					cbParameterSniffingSecondary.Items.AddRange(new object[] { "OFF", "ON", "PRIMARY" });
					return cbParameterSniffingSecondary;
				case "QueryOptimizerHotfixes":
					cbQueryOptimizerHotfixes.Items.Clear();
					cbQueryOptimizerHotfixes.Items.AddRange(new object[] { "OFF", "ON" });
					return cbQueryOptimizerHotfixes;
				case "QueryOptimizerHotfixesSecondary":
					cbQueryOptimizerHotfixesSecondary.Items.Clear();
					cbQueryOptimizerHotfixesSecondary.Items.AddRange(new object[] { "OFF", "ON", "PRIMARY" });
					return cbQueryOptimizerHotfixesSecondary;
				case "ActualOperationMode": return edActualOperationMode;
				case "RequestedOperationMode":
					cbRequestedOperationMode.Items.Clear();
					cbRequestedOperationMode.Items.AddRange(new object[] { "OFF", "READ_ONLY", "READ_WRITE" });
					return cbRequestedOperationMode;
				case "DataFlushInterval": return udDataFlushInterval;
				case "StatisticsCollectionInterval":
					cbStatisticsCollectionInterval.Items.Clear();
					// Items are StatisticsCollectionIntervalItem objects, and SetValue has no case
					// for them, so the item itself is what reaches the group.
					cbStatisticsCollectionInterval.Items.AddRange(StatisticsCollectionIntervalItem.GetItems());
					return cbStatisticsCollectionInterval;
				case "MaxStorageSize": return udMaxStorageSize;
				case "QueryStoreCaptureMode":
					cbQueryStoreCaptureMode.Items.Clear();
					cbQueryStoreCaptureMode.Items.AddRange(new object[] { "NONE", "ALL", "AUTO" });
					return cbQueryStoreCaptureMode;
				case "SizeBasedCleanupMode":
					cbSizeBasedCleanupMode.Items.Clear();
					cbSizeBasedCleanupMode.Items.AddRange(new object[] { "OFF", "AUTO" });
					return cbSizeBasedCleanupMode;
				case "StaleQueryThreshold": return udStaleQueryThreshold;
				case "MaxPlansPerQuery": return udMaxPlansPerQuery;
				default: return null;
			}
		}

		/// <summary>
		/// Maps a recovery model keyword to its localized text; an unknown keyword is returned
		/// unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetRecoveryModelDisplayText(string recoveryModel)
		{
			switch (recoveryModel)
			{
				case "FULL":
					return MsSqlSR.DatabaseOptionsPageFullRecoveryModel;
				case "SIMPLE":
					return MsSqlSR.DatabaseOptionsPageSimpleRecoveryModel;
				case "BULK_LOGGED":
					return MsSqlSR.DatabaseOptionsPageBulkLoggedRecoveryModel;
				default:
					return recoveryModel;
			}
		}

		/// <summary>
		/// Builds the combo caption for a compatibility level; 0 maps to a localized text and known
		/// levels get a fixed label.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetCompatibilityLevelDisplayText(int compatibilityLevel)
		{
			switch (compatibilityLevel)
			{
				case 0:
					return MsSqlSR.DatabaseOptionsPageDefaultCollation;
				case 80:
					return @"SQL Server 2000 (80)";
				case 90:
					return @"SQL Server 2005 (90)";
				case 100:
					return @"SQL Server 2008 (100)";
				case 110:
					return @"SQL Server 2012 (110)";
				case 120:
					return @"SQL Server 2014 (120)";
				case 130:
					return @"SQL Server 2016 (130)";
				case 140:
					return @"SQL Server vNext (140)";
				default:
					// A level with no label is shown as its plain number, for example 150 becomes
					// "150".
					return Convert.ToString(compatibilityLevel);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetContainmentTypeDisplayText(bool containment)
		{
			// True shows the partial containment text and false shows none.
			return containment ? MsSqlSR.DatabaseOptionsPagePartialContainmentType : MsSqlSR.DatabaseOptionsPageNoneContainmentType;
		}

		/// <summary>
		/// Turns editor input into an int inside [minValue, maxValue]: numbers are clamped, empty
		/// input gives minValue and any other unparsable text gives maxValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetValidValue(object value, int minValue, int maxValue)
		{
			int intValue;
			// Convert.ToString returns an empty string for null, so a missing value falls to the
			// empty case below.
			string stringValue = Convert.ToString(value);
			// Parsing succeeds for signed numbers as well, so "-5" with bounds 0..100 clamps to 0,
			// and "500" clamps to 100.
			if (int.TryParse(stringValue, out intValue))
			{
				intValue = Math.Max(intValue, minValue);
				intValue = Math.Min(intValue, maxValue);
			}
			else
			{
				// Text that is not a valid int, including digits too large for int such as
				// "99999999999", takes maxValue; for the retention period that gives int.MaxValue.
				intValue = string.IsNullOrEmpty(stringValue) ? minValue : maxValue;
			}
			return intValue;
		}

		/// <summary>
		/// The value may be a PageVerifyComboboxItem picked in the drop-down or the raw enum read
		/// from the group, so both forms are rendered.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cbPageVerify_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			var item = e.Value as PageVerifyComboboxItem;
			// When the value is neither an item nor a PageVerification, the cast throws.
			e.DisplayText = item == null ? SqlDatabase.GetPageVerificationKeyword((PageVerification)e.Value) : item.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cbRetentionPeriodUnits_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			var item = e.Value as RetentionPeriodUnitsComboboxItem;
			e.DisplayText = item == null ? SqlDatabase.GetRetentionPeriodUnitsKeyword((RetentionPeriodUnit)e.Value) : item.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cbRestrictAccess_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			var item = e.Value as RestrictAccessComboboxItem;
			e.DisplayText = item == null ? SqlDatabase.GetUserAccessKeyword((RestrictAccess)e.Value) : item.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cbNontransactedAccess_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			var item = e.Value as NonTransactedAccessComboboxItem;
			e.DisplayText = item == null ? SqlDatabase.GetNonTransactedAccessString((NonTransactedFileStreamAccess)e.Value) : item.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CbRecoveryModel_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			var item = e.Value as CustomComboBoxItem<string>;
			e.DisplayText = (item == null
								? GetRecoveryModelDisplayText(Convert.ToString(e.Value))
								: item.Description);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CbCompatibilityLevel_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			var item = e.Value as CustomComboBoxItem<int>;
			e.DisplayText = (item == null
								? GetCompatibilityLevelDisplayText(Convert.ToInt32(e.Value))
								: item.Description);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CbContainmentType_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			var item = e.Value as CustomComboBoxItem<bool>;
			e.DisplayText = (item == null
								? GetContainmentTypeDisplayText(Convert.ToBoolean(e.Value))
								: item.Description);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CbCollation_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			if (string.IsNullOrEmpty(Convert.ToString(e.Value)))
			{
				e.DisplayText = MsSqlSR.DatabaseOptionsPageDefaultCollation;
			}
		}
	}
}
