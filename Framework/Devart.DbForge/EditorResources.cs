/*
 * Supplies the fixed English text of the user interface (labels, tooltips, questions, progress
 * lines and error messages) as get-only static string properties spread over nine static classes.
 * Every property returns a string literal, so a read needs no setup, keeps no state, cannot fail
 * and depends on no call order. Texts with {0}-style placeholders are composite format strings: a
 * caller filling one with string.Format must pass at least the highest index plus one arguments,
 * or string.Format throws FormatException. Because these are properties rather than const fields,
 * callers in other assemblies read a changed text at run time instead of keeping a copy made when
 * they were compiled.
 */
namespace Devart.DbForge
{
	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class DbEditorsRes
	{
		/// <summary>
		/// The &amp; marks the letter after it, here t, as the access key for a control that reads
		/// mnemonics; such a control shows "Computed" without the &amp;, and a doubled &amp;&amp;
		/// would show one literal &amp;.
		/// </summary>
		public static string DbColumnEditorForm_chkComputed_Text => "Compu&ted";
		public static string DbColumnEditorForm_chkNullable_Text => "&Allow nulls";
		public static string DbColumnEditorForm_chkPersisted_Text => "&Store computed values in a table";
		public static string DbColumnEditorForm_chkPrimary_Text => "P&rimary";
		public static string DbColumnEditorForm_chkUnique_Text => "&Unique";
		/// <summary>
		/// Unlike the captions around it, this one has no &amp;, so a mnemonic-reading control
		/// gives it no access key and shows the text exactly as written.
		/// </summary>
		public static string DbColumnEditorForm_gbComputedExpression_Text => "Computed Expression:";
		public static string DbColumnEditorForm_lbColumnType_Text => "&Data type:";
		public static string DbColumnEditorForm_lbComment_Text => "&Comment:";
		public static string DbColumnEditorForm_lbDefaultValue_Text => "D&efault value:";
		public static string DbColumnEditorForm_lbLength_Text => "&Length:";
		public static string DbColumnEditorForm_lbObjectName_Text => "Column &name:";
		public static string DbColumnEditorForm_lbPrecision_Text => "&Precision:";
		public static string DbColumnEditorForm_lbScale_Text => "S&cale:";
		public static string DbColumnEditorForm_this_Text => "Column Properties";
		/// <summary>
		/// Caption and hint come in pairs, a short Caption text and a longer Hint text; they are
		/// separate literals, so editing one leaves the other as it was.
		/// </summary>
		public static string DbColumnsListView_btMoveDown_Caption => "Move down";
		public static string DbColumnsListView_btMoveDown_Hint => "Move column down";
		public static string DbColumnsListView_btMoveUp_Caption => "Move up";
		public static string DbColumnsListView_btMoveUp_Hint => "Move column up";
		public static string DbColumnsListView_btRemove_Caption => "Remove";
		public static string DbColumnsListView_btRemove_Hint => "Remove column";
		public static string DbColumnsListView_toolBar_Text => "Bar";
		public static string DbForeignKeyEditorForm_btRefTableColumnDown_ToolTip => "Move column down";
		public static string DbForeignKeyEditorForm_btRefTableColumnRemove_ToolTip => "Remove referenced column from constraint";
		public static string DbForeignKeyEditorForm_btRefTableColumnUp_ToolTip => "Move column up";
		public static string DbForeignKeyEditorForm_btTableColumnDown_ToolTip => "Move column down";
		public static string DbForeignKeyEditorForm_btTableColumnRemove_ToolTip => "Remove column from constraint";
		public static string DbForeignKeyEditorForm_btTableColumnUp_ToolTip => "Move column up";
		public static string DbForeignKeyEditorForm_chkShowColumnDetails_Text => "&Show column types";
		public static string DbForeignKeyEditorForm_gbRefTable_Text => "Referenced Table";
		public static string DbForeignKeyEditorForm_gbRefView_Text => "Referenced View";
		public static string DbForeignKeyEditorForm_gbTable_Text => "Table";
		public static string DbForeignKeyEditorForm_lbDeleteRule_Text => "&Delete rule:";
		public static string DbForeignKeyEditorForm_lbObjectName_Text => "&Foreign key name:";
		public static string DbForeignKeyEditorForm_lbRefDatabaseName_Text => "Referenced &database name:";
		public static string DbForeignKeyEditorForm_lbRefTableConstraintColumns_Text => "&Referenced columns:";
		public static string DbForeignKeyEditorForm_lbRefTableName_Text => "&Name:";
		public static string DbForeignKeyEditorForm_lbTableConstraintColumns_Text => "Cons&traint columns:";
		public static string DbForeignKeyEditorForm_lbTableName_Text => "Name:";
		public static string DbForeignKeyEditorForm_lbUpdateRule_Text => "&Update rule:";
		public static string DbForeignKeyEditorForm_this_Text => "Foreign Key Properties";
		public static string DbForeignKeyEditorForm_tpAdvanced_Text => "Advanced";
		public static string DbForeignKeyEditorForm_tpGeneral_Text => "General";
		public static string DbObjectCollectionViewer_colName_Caption => "Name";
		public static string DbObjectCommentView_Root_Text => "Root";
		public static string DbObjectCommentView_lciComment_Text => "&Comment:";
		public static string DbObjectEditorControl_tpGeneral_Text => "General";
		public static string DbObjectEditorForm_lbObjectName_Text => "&Name:";
		public static string DbObjectEditorForm_this_Text => "Object Properties";
		/// <summary>
		/// Holds the same value as the other Root captions in this class, but each is its own
		/// literal, so changing one of them does not change the others.
		/// </summary>
		public static string DbObjectNameView_Root_Text => "Root";
		public static string DbObjectNameView_lciName_Text => "&Name:";
		public static string DbObjectOwnerView_Root_Text => "Root";
		public static string DbObjectOwnerView_lciOwner_Text => "&Owner:";
		public static string DbPartitionControl_btAdd_Text => "Add&...";
		public static string DbPartitionControl_btRemove_Text => "&Remove";
		/// <summary>
		/// Holds the same value as the subpartition column name after it; since both return equal
		/// strings, code that holds only the value cannot tell which property it came from.
		/// </summary>
		public static string DbPartitionControl_colPartitionColumns_ColumnName => "PColumns";
		public static string DbPartitionControl_colSubPartitionColumns_ColumnName => "PColumns";
		public static string DbPartitionControl_esiEmpty_Text => "Empty";
		public static string DbPartitionControl_gcPartitionColumns_Caption => "Partition columns";
		public static string DbPartitionControl_gcSubPartitionColumns_Caption => "Subpartition columns";
		public static string DbPartitionControl_lcMain_Text => "Main:";
		public static string DbPartitionControl_lcgRoot_Text => "Root";
		public static string DbPartitionControl_lciAdd_Text => "Add:";
		public static string DbPartitionControl_lciComment_Text => "C&omment:";
		public static string DbPartitionControl_lciLine_Text => "Partitions";
		public static string DbPartitionControl_lciName_Text => "&Name:";
		public static string DbPartitionControl_lciPartitionEditors_Text => "Partition co&lumns:";
		public static string DbPartitionControl_lciPartitionTree_Text => "Partition tree:";
		public static string DbPartitionControl_lciPartitionType_Text => "Partition t&ype:";
		/// <summary>
		/// Has the same wording as the subpartition quantity caption in DbEditorsSR, but each class
		/// returns its own literal, so each must be edited on its own.
		/// </summary>
		public static string DbPartitionControl_lciQuantity_Text => "&Quantity of subpartitions:";
		public static string DbPartitionControl_lciRemove_Text => "Remove:";
		public static string DbPartitionControl_lciSubpartitionEditors_Text => "&Subpartition columns:";
		public static string DbPartitionControl_lciSubpartitionType_Text => "Su&bpartition type:";
		public static string DbPartitionControl_lciType_Text => "T&ype:";
		public static string DbPartitionControl_lciValue_Text => "Val&ue:";
		public static string DbTableColumnsView_biDelete_Caption => "Delete column";
		public static string DbTableColumnsView_biFindColumn_Caption => "Find column";
		public static string DbTableColumnsView_biInsertColumn_Caption => "Insert column";
		public static string DbTableColumnsView_biMoveDown_Caption => "Move column down";
		public static string DbTableColumnsView_biMoveUp_Caption => "Move column up";
		public static string DbTableColumnsView_biNewColumn_Caption => "New column";
		public static string DbTableConstraintsView_biAddCheckConstraint_Caption => "Add &Check Constraint";
		public static string DbTableConstraintsView_biAddForeignKey_Caption => "Add &Foreign Key";
		public static string DbTableConstraintsView_biAddPrimaryKey_Caption => "Add &Primary Key";
		public static string DbTableConstraintsView_biAddUniqueKey_Caption => "Add &Unique Key";
		public static string DbTableConstraintsView_biDeleteConstraint_Caption => "&Delete constraint";
		public static string DbTableIndexesView_biDeleteIndex_Caption => "&Delete Index";
		public static string DbViewGeneralEditorPage_lbQueryText_Text => "&Query Text:";
		public static string DuplicateObjectForm_chkCopyData_Properties_Caption => "&Copy data";
		public static string DuplicateObjectForm_lbDatabase_Text => "Destination &database:";
		public static string DuplicateObjectForm_lbName_Text => "&New object name:";
		public static string DuplicateObjectForm_lbSchema_Text => "Destination &schema:";
		public static string DuplicateObjectForm_this_Text => "Duplicate Object";
		public static string ErrorPanel_linkLabel_Text => "Show Error List";
		public static string GeneralEditorPage_lbName_Text => "&Name:";
		public static string GeneralEditorPage_lbOwner_Text => "Owne&r:";
		public static string NewObjectForm_btCancel_Text => "Cancel";
		public static string NewObjectForm_lbLocation_Text => "&Location:";
		public static string NewObjectForm_lbName_Text => "&Name:";
		public static string NewObjectForm_lbType_Text => "&Type:";
		public static string NewObjectForm_miRefresh_Caption => "&Refresh";
		public static string NewObjectForm_this_Text => "New Object";
		public static string ObjectRefactorPreviewForm_chkDoNotExecuteScript_Text => "&Generate script without updating database";
		public static string ObjectRefactorPreviewForm_lbPreview_Text => "Preview:";
		public static string ObjectRefactorRenameForm_chkAllDatabases_Text => "Search dependencies in &all databases";
		public static string SelectListControl_lbAvailable_Text => "&Available items:";
		public static string SelectListControl_lbSelection_Text => "&Selection items:";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class DbEditorsSR
	{
		/// <summary>
		/// Takes three format arguments, and {1} and {2} are joined by a literal dot:
		/// string.Format(AskCreateUk, "FK_A", "dbo", "T") gives "... references in dbo.T are not
		/// unique ...". Passing only two arguments throws FormatException.
		/// </summary>
		public static string AskCreateUk => "The columns that the foreign key {0} references in {1}.{2} are not unique. Create a unique key on them?";
		public static string AskObjectRefactorAbort => "The refactoring is not finished. Abort it?";
		public static string ColumnViewCategoryComputed => "Computed";
		public static string ColumnViewCategoryDataType => "Data type";
		public static string ColumnViewCategoryMain => "Main";
		public static string ColumnViewCategoryMiscellaneous => "Miscellaneous";
		public static string ColumnViewComment => "Comment";
		public static string ColumnViewComputeExpression => "Computed expression";
		public static string ColumnViewComputed => "Computed";
		public static string ColumnViewDataType => "Data type";
		public static string ColumnViewDefault => "Default";
		public static string ColumnViewLength => "Length";
		public static string ColumnViewName => "Name";
		public static string ColumnViewNotNull => "Not null";
		public static string ColumnViewPersisted => "Persisted";
		public static string ColumnViewPrecision => "Precision";
		public static string ColumnViewPrimary => "Primary";
		public static string ColumnViewScale => "Scale";
		public static string ColumnViewUnique => "Unique";
		public static string Computed => "Computed";
		public static string ConstraintsViewColumnsColumn => "Columns";
		public static string ConstraintsViewConstraintTypeColumn => "Constraint Type";
		public static string ConstraintsViewNameColumn => "Name";
		public static string DbColumnsViewDataType => "Data type";
		public static string DbColumnsViewName => "Name";
		public static string DbColumnsViewNotNull => "Not null";
		/// <summary>
		/// A single argument fills {0}; string.Format ignores any extra arguments, so passing more
		/// than one still yields a sentence with one name in it.
		/// </summary>
		public static string DbConstraint_EmptyColumns => "The constraint {0} has no columns.";
		public static string DbForeignKeyReferencedColumnsViewPrimary => "Primary";
		public static string DbForeignKeyReferencedColumnsViewUnique => "Unique";
		public static string DbForeignKey_EmptyReferencedColumns => "The foreign key {0} has no referenced columns.";
		/// <summary>
		/// Has no placeholder and ends in a full stop, so it can be shown on its own or set after
		/// another sentence with only a space between them.
		/// </summary>
		public static string DbIndeterminateState => "The database may be left in an indeterminate state.";
		public static string DbIndexColumnsViewSortOrder => "Sort order";
		public static string DbIndex_EmptyColumns => "The index {0} has no columns.";
		/// <summary>
		/// These owner captions end in a colon like the labels of the forms, and none carries an
		/// &amp;, so none of them gives an access key.
		/// </summary>
		public static string DbObjectEditorForm_OwnerClusterName => "Cluster name:";
		public static string DbObjectEditorForm_OwnerMaterializedViewName => "Materialized view name:";
		public static string DbObjectEditorForm_OwnerTableName => "Table name:";
		public static string DbObjectEditorForm_OwnerViewName => "View name:";
		public static string DbViewQueryDesignEditorPageTitle => "Design";
		public static string DbViewQueryTextEditorPageTitle => "SQL";
		public static string DbVirtualForeignKeyEditorForm_Text => "Virtual Foreign Key Properties";
		public static string DescriptionLabel => "Description:";
		public static string EditorRefactorQuestion => "The object was renamed. Update the objects that refer to it (refactoring)?";
		public static string GenerateRefactorScript => "&Generate Script";
		public static string IndexesViewColumns => "Columns";
		public static string IndexesViewName => "Name";
		public static string IndexesViewUnique => "Unique";
		public static string ObjectEditorColumnsTitle => "Columns";
		public static string ObjectEditorConstraintsTitle => "Constraints";
		public static string ObjectEditorGeneralTitle => "General";
		public static string ObjectEditorIndexesTitle => "Indexes";
		public static string OwnerNameCannotBeEmpty => "Owner name cannot be empty";
		public static string PartitionAddBtnText => "&Add";
		/// <summary>
		/// One argument fills {0}: with "p1" the text reads "The partition p1 already exists.".
		/// </summary>
		public static string PartitionAlreadyExists => "The partition {0} already exists.";
		public static string PartitionControl_AddPartition => "Add partition";
		public static string PartitionControl_AddSubPartition => "Add subpartition";
		public static string PartitionControl_DeletePartition => "Delete the partition?";
		public static string PartitionControl_DeleteSubpartition => "Delete the subpartition?";
		public static string PartitionControl_PartitionQuantity => "&Quantity of partitions:";
		public static string PartitionControl_Remove => "Remove";
		public static string PartitionControl_SubPartitionQuantity => "&Quantity of subpartitions:";
		/// <summary>
		/// These partition type texts are uppercase phrases, some with a space inside, while the
		/// None entry is mixed case; .NET string equality is case-sensitive by default, so a match
		/// with == or string.Equals needs this exact case and spacing.
		/// </summary>
		public static string PartitionTypeHash => "HASH";
		public static string PartitionTypeKey => "KEY";
		public static string PartitionTypeLinearHash => "LINEAR HASH";
		public static string PartitionTypeLinearKey => "LINEAR KEY";
		public static string PartitionTypeList => "LIST";
		public static string PartitionTypeListColumns => "LIST COLUMNS";
		public static string PartitionTypeNone => "None";
		public static string PartitionTypeRange => "RANGE";
		public static string PartitionTypeRangeColumns => "RANGE COLUMNS";
		public static string Partition_EnterPartition => "Add at least one partition.";
		public static string RefactoringExecuting => "Running the refactoring script...";
		public static string RefactoringPrepare => "Preparing the refactoring...";
		/// <summary>
		/// The arguments go in order, {0} before "to" and {1} after it: string.Format(RenameTo,
		/// "A", "B") gives "Rename A to B".
		/// </summary>
		public static string RenameTo => "Rename {0} to {1}";
		public static string SettingsLostWarning => "The changes made on this page will be lost. Continue?";
		public static string Unnamed => "Unnamed";
	}

	/// <summary>
	/// Error messages of the object editors.
	/// </summary>
	public static class DbErrorsRes
	{
		/// <summary>
		/// Ends with a colon and a space and has no placeholder, so a detail is joined by
		/// concatenation: AlterFaultWarning + "timeout" gives "The object could not be altered:
		/// timeout".
		/// </summary>
		public static string AlterFaultWarning => "The object could not be altered: ";
		public static string CannotCopyData => "The data cannot be copied.";
		/// <summary>
		/// {0} comes after the colon, so whatever single string the caller passes appears there;
		/// with "A, B" the result ends "...copied: A, B", with no full stop added.
		/// </summary>
		public static string CannotCopyDataSomeColumns => "Data of some columns cannot be copied: {0}";
		public static string ColumnNameEmpty => "The column name cannot be empty.";
		public static string ConstraintAlreadyExists => "The constraint {0} already exists.";
		/// <summary>
		/// Built like the alter warning: text appended to it directly follows the trailing colon
		/// and space.
		/// </summary>
		public static string CreateFaultWarning => "The object could not be created: ";
		public static string DbColumnEditorForm_ColumnExists => "The column {0} already exists.";
		/// <summary>
		/// Same text as ColumnNameEmpty, but a separate literal, so editing one of them leaves the
		/// other unchanged.
		/// </summary>
		public static string DbColumnEditorForm_EmptyName => "The column name cannot be empty.";
		public static string DbColumnEditorForm_IndexExists => "The index {0} already exists.";
		public static string DbColumnEditorForm_InvalidDefault => "The default value of the column {0} is not valid.";
		public static string DbColumn_InvalidDataType => "The data type is not valid.";
		public static string DbObjectDocument_InvalidSourceText => "The object text cannot be parsed.";
		/// <summary>
		/// The argument comes first, before the colon: with "T1" the message starts "T1: the text
		/// contains errors". The scripting message after it follows the same pattern.
		/// </summary>
		public static string DbObjectDocument_SaveWithErrors => "{0}: the text contains errors and cannot be saved. See the Error List.";
		public static string DbObjectDocument_ScriptChangesWithErrors => "{0}: the text contains errors, so its changes cannot be scripted. See the Error List.";
		public static string DbObjectDocument_SwitchToDesign => "Switch to the designer";
		public static string DbObjectEditor_EmptyName => "The name cannot be empty.";
		public static string DbObjectSource_NoChangeDatabase => "The database of an existing object cannot be changed in its text.";
		public static string DbObjectSource_NoChangeSchema => "The schema of an existing object cannot be changed in its text.";
		public static string DbObjectSource_OnlyOnePk => "A table can have only one primary key.";
		/// <summary>
		/// One argument completes the sentence: string.Format(DbObjectSource_OnlyTypeName, "view")
		/// gives "The text must define a single view.".
		/// </summary>
		public static string DbObjectSource_OnlyTypeName => "The text must define a single {0}.";
		public static string DbTable_EmptyColumns => "The table {0} has no columns.";
		public static string DbViewEditor_EmptyQuery => "The query text cannot be empty.";
		public static string EmptyBody => "The body is empty.";
		/// <summary>
		/// A single {0} wraps a detail: with "timeout" the text reads "An error occurred: timeout".
		/// </summary>
		public static string ErrorGeneral => "An error occurred: {0}";
		public static string ErrorProcedureIsRunning => "A procedure is running in the document. Wait until it finishes or stop it.";
		public static string InvalidValue => "The value is not valid.";
		public static string NameAlreadyUsed => "The name {0} is already used.";
		public static string ObjectEditorFactory_NotSupported => "The editor form {0} is not supported.";
		/// <summary>
		/// Two arguments separated only by a space: string.Format(ObjectExists, "Table", "T") gives
		/// "Table T already exists.". Nothing here capitalizes the first argument, so it is shown
		/// exactly as passed.
		/// </summary>
		public static string ObjectExists => "{0} {1} already exists.";
		public static string ObjectNotExists => "The object {0} does not exist.";
		public static string ParseObjectErrorMessage => "The object text contains errors.";
		public static string PrimaryKeyAlreadyExists => "The table already has a primary key.";
		public static string QuestionCannotCopyData => "Duplicate the object without its data?";
		public static string QuestionCannotCopyDataSomeColumns => "Duplicate the object without the data of these columns?";
		public static string RefactorAborted => "Refactoring was aborted.";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class DbStringsRes
	{
		/// <summary>
		/// Lowercase and without a full stop, unlike the messages around it, so it reads as a
		/// fragment when set inside a longer text.
		/// </summary>
		public static string DbForeignKeyInvalidColumn => "not found";
		/// <summary>
		/// Pairs with the done message after it: both take one argument in {0}, and this one ends
		/// in three separate dots rather than an ellipsis character.
		/// </summary>
		public static string DbObjectDocument_SavingObject => "Saving {0}...";
		public static string DbObjectDocument_SavingObjectDone => "{0} saved.";
		public static string DuplicateObjectForm_Hide => "Hide";
		public static string ObjectAltered => "Object {0} altered.";
		public static string ObjectCreated => "Object {0} created.";
		/// <summary>
		/// Order matters: {0} takes the first argument and {1} the second, so
		/// string.Format(ObjectDuplicatedTo, "A", "B") gives "A was duplicated to B.".
		/// </summary>
		public static string ObjectDuplicatedTo => "{0} was duplicated to {1}.";
		public static string ObjectRenamed => "{0} was renamed to {1}.";
		public static string PrimaryKeyAbbr => "PK";
		public static string RefactorButtonText => "Refactor";
		public static string RefreshDatabasesItem => "<Refresh...>";
		public static string RenameButtonText => "Rename";
		public static string RenameObject => "Rename {0} to {1}?";
		/// <summary>
		/// Needs five arguments, indices 0 to 4: {0} and {1} fill the two names, and {2}, {3} and
		/// {4} fill the three choices in the order the sentence gives them. Fewer than five makes
		/// string.Format throw FormatException.
		/// </summary>
		public static string RenameObjectRefactor => "Rename {0} to {1}? Click {2} to rename only the object, {3} to also update the objects that refer to it, or {4} to keep its name.";
		public static string RenameWithRefactoringDone => "Renaming with refactoring is done: {0}";
		public static string RenameWithRefactoringGenScript => "Generating the refactoring script...";
		public static string RenameWithRefactoringGetDependentObjectsList => "Looking for dependent objects...";
		public static string RenameWithRefactoringRunScript => "Running the refactoring script...";
		/// <summary>
		/// Same argument order as the other rename texts: {0} before "to" and {1} after it.
		/// </summary>
		public static string RenameWithRefactoringStart => "Renaming {0} to {1} with refactoring...";
		public static string ScriptChanges => "Script changes";
		public static string ScriptChangesToClipboard => "Script Changes to the Clipboard";
		public static string ScriptChangesToQuery => "Script Changes to a New SQL Window";
		/// <summary>
		/// Uses the FileDialog Filter form of description|pattern. Another file type is added as a
		/// further |description|pattern pair; a filter whose |-separated parts do not pair up makes
		/// the dialog throw ArgumentException when it is assigned.
		/// </summary>
		public static string SqlFileFilter => "SQL files (*.sql)|*.sql";
		/// <summary>
		/// The table, trigger and view texts come as created and altered pairs, and each takes one
		/// argument in {0}.
		/// </summary>
		public static string TableAltered => "Table {0} altered.";
		public static string TableCreated => "Table {0} created.";
		public static string TriggerAltered => "Trigger {0} altered.";
		public static string TriggerCreated => "Trigger {0} created.";
		public static string UniqueKeyAbbr => "UK";
		public static string ViewAltered => "View {0} altered.";
		public static string ViewCreated => "View {0} created.";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class SR
	{
		/// <summary>
		/// The {0} slot is in the first sentence: string.Format(AskCloseOnDelete, "T") gives "The
		/// object T was deleted. Close its document?".
		/// </summary>
		public static string AskCloseOnDelete => "The object {0} was deleted. Close its document?";
		public static string Continue => "Continue";
		public static string ExecuteSaveSuggestion => "The object was modified. Save it before executing?";
		public static string ObjectModification => "The object {0} was modified. Save the changes?";
		public static string OperationsConflict => "The object list is being refreshed. Try again when it is done.";
		public static string OutsideObjectModification => "The object {0} was modified outside the editor. Reload it?";
		public static string SqlDocument_CloseExecuting => "The execution is not finished. Close the document anyway?";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class ProviderSR
	{
		/// <summary>
		/// One argument: with "T" the text reads "An editor of T is already open.".
		/// </summary>
		public static string ObjectEditorOpenedYet => "An editor of {0} is already open.";
		public static string ParseUnknownIdentifier => "Unknown identifier: {0}";
		public static string ProjectCloseEditorOrNew => "The object {0} no longer exists. Close the editor or create it anew?";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class StringsRes
	{
		public static string DoNotShowMessageAgain => "Do not show this message again";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class DataEditorSR
	{
		public static string DataViewControl_SaveCachedChanges => "The data has unsaved changes. Save them?";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class CommonServicesSR
	{
		/// <summary>
		/// These three column commands repeat the wording of the column view captions in
		/// DbEditorsRes, but as separate literals, so changing one side leaves the other unchanged.
		/// </summary>
		public static string DeleteColumnCmdText => "Delete column";
		public static string MoveDownColumnCmdText => "Move column down";
		public static string MoveUpColumnCmdText => "Move column up";
		public static string PleaseWait => "Please wait...";
		/// <summary>
		/// Caption and tooltip hold identical text as two literals; changing only the tooltip makes
		/// them differ.
		/// </summary>
		public static string StopExecutionCmdText => "Stop execution";
		public static string StopExecutionCmdToolTip => "Stop execution";
		public static string UpdateDatabaseCmdText => "Update database";
	}
}
