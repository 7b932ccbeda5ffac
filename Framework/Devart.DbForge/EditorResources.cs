namespace Devart.DbForge
{
	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class DbEditorsRes
	{
		public static string DbColumnEditorForm_chkComputed_Text => "Computed";
		public static string DbColumnEditorForm_chkNullable_Text => "Nullable";
		public static string DbColumnEditorForm_chkPersisted_Text => "Persisted";
		public static string DbColumnEditorForm_chkPrimary_Text => "Primary";
		public static string DbColumnEditorForm_chkUnique_Text => "Unique";
		public static string DbColumnEditorForm_gbComputedExpression_Text => "Computed expression";
		public static string DbColumnEditorForm_lbColumnType_Text => "Column type:";
		public static string DbColumnEditorForm_lbComment_Text => "Comment:";
		public static string DbColumnEditorForm_lbDefaultValue_Text => "Default value:";
		public static string DbColumnEditorForm_lbLength_Text => "Length:";
		public static string DbColumnEditorForm_lbObjectName_Text => "Object name:";
		public static string DbColumnEditorForm_lbPrecision_Text => "Precision:";
		public static string DbColumnEditorForm_lbScale_Text => "Scale:";
		public static string DbColumnEditorForm_this_Text => "This";
		public static string DbColumnsListView_btMoveDown_Caption => "Move down";
		public static string DbColumnsListView_btMoveDown_Hint => "Move down";
		public static string DbColumnsListView_btMoveUp_Caption => "Move up";
		public static string DbColumnsListView_btMoveUp_Hint => "Move up";
		public static string DbColumnsListView_btRemove_Caption => "Remove";
		public static string DbColumnsListView_btRemove_Hint => "Remove";
		public static string DbColumnsListView_toolBar_Text => "Bar";
		public static string DbForeignKeyEditorForm_btRefTableColumnDown_ToolTip => "Ref table column down";
		public static string DbForeignKeyEditorForm_btRefTableColumnRemove_ToolTip => "Ref table column remove";
		public static string DbForeignKeyEditorForm_btRefTableColumnUp_ToolTip => "Ref table column up";
		public static string DbForeignKeyEditorForm_btTableColumnDown_ToolTip => "Table column down";
		public static string DbForeignKeyEditorForm_btTableColumnRemove_ToolTip => "Table column remove";
		public static string DbForeignKeyEditorForm_btTableColumnUp_ToolTip => "Table column up";
		public static string DbForeignKeyEditorForm_chkShowColumnDetails_Text => "Show column details";
		public static string DbForeignKeyEditorForm_gbRefTable_Text => "Ref table";
		public static string DbForeignKeyEditorForm_gbRefView_Text => "Ref view";
		public static string DbForeignKeyEditorForm_gbTable_Text => "Table";
		public static string DbForeignKeyEditorForm_lbDeleteRule_Text => "Delete rule:";
		public static string DbForeignKeyEditorForm_lbObjectName_Text => "Object name:";
		public static string DbForeignKeyEditorForm_lbRefDatabaseName_Text => "Ref database name:";
		public static string DbForeignKeyEditorForm_lbRefTableConstraintColumns_Text => "Ref table constraint columns:";
		public static string DbForeignKeyEditorForm_lbRefTableName_Text => "Ref table name:";
		public static string DbForeignKeyEditorForm_lbTableConstraintColumns_Text => "Table constraint columns:";
		public static string DbForeignKeyEditorForm_lbTableName_Text => "Table name:";
		public static string DbForeignKeyEditorForm_lbUpdateRule_Text => "Update rule:";
		public static string DbForeignKeyEditorForm_this_Text => "This";
		public static string DbForeignKeyEditorForm_tpAdvanced_Text => "Advanced";
		public static string DbForeignKeyEditorForm_tpGeneral_Text => "General";
		public static string DbObjectCollectionViewer_colName_Caption => "Name";
		public static string DbObjectCommentView_Root_Text => "Root";
		public static string DbObjectCommentView_lciComment_Text => "Comment:";
		public static string DbObjectEditorControl_tpGeneral_Text => "General";
		public static string DbObjectEditorForm_lbObjectName_Text => "Object name:";
		public static string DbObjectEditorForm_this_Text => "This";
		public static string DbObjectNameView_Root_Text => "Root";
		public static string DbObjectNameView_lciName_Text => "Name:";
		public static string DbObjectOwnerView_Root_Text => "Root";
		public static string DbObjectOwnerView_lciOwner_Text => "Owner:";
		public static string DbPartitionControl_btAdd_Text => "Add";
		public static string DbPartitionControl_btRemove_Text => "Remove";
		public static string DbPartitionControl_colPartitionColumns_ColumnName => "Column name";
		public static string DbPartitionControl_colSubPartitionColumns_ColumnName => "Column name";
		public static string DbPartitionControl_esiEmpty_Text => "Empty";
		public static string DbPartitionControl_gcPartitionColumns_Caption => "Partition columns";
		public static string DbPartitionControl_gcSubPartitionColumns_Caption => "Sub partition columns";
		public static string DbPartitionControl_lcMain_Text => "Main:";
		public static string DbPartitionControl_lcgRoot_Text => "Root";
		public static string DbPartitionControl_lciAdd_Text => "Add:";
		public static string DbPartitionControl_lciComment_Text => "Comment:";
		public static string DbPartitionControl_lciLine_Text => "Line:";
		public static string DbPartitionControl_lciName_Text => "Name:";
		public static string DbPartitionControl_lciPartitionEditors_Text => "Partition editors:";
		public static string DbPartitionControl_lciPartitionTree_Text => "Partition tree:";
		public static string DbPartitionControl_lciPartitionType_Text => "Partition type:";
		public static string DbPartitionControl_lciQuantity_Text => "Quantity:";
		public static string DbPartitionControl_lciRemove_Text => "Remove:";
		public static string DbPartitionControl_lciSubpartitionEditors_Text => "Subpartition editors:";
		public static string DbPartitionControl_lciSubpartitionType_Text => "Subpartition type:";
		public static string DbPartitionControl_lciType_Text => "Type:";
		public static string DbPartitionControl_lciValue_Text => "Value:";
		public static string DbTableColumnsView_biDelete_Caption => "Delete";
		public static string DbTableColumnsView_biFindColumn_Caption => "Find column";
		public static string DbTableColumnsView_biInsertColumn_Caption => "Insert column";
		public static string DbTableColumnsView_biMoveDown_Caption => "Move down";
		public static string DbTableColumnsView_biMoveUp_Caption => "Move up";
		public static string DbTableColumnsView_biNewColumn_Caption => "New column";
		public static string DbTableConstraintsView_biAddCheckConstraint_Caption => "Add check constraint";
		public static string DbTableConstraintsView_biAddForeignKey_Caption => "Add foreign key";
		public static string DbTableConstraintsView_biAddPrimaryKey_Caption => "Add primary key";
		public static string DbTableConstraintsView_biAddUniqueKey_Caption => "Add unique key";
		public static string DbTableConstraintsView_biDeleteConstraint_Caption => "Delete constraint";
		public static string DbTableIndexesView_biDeleteIndex_Caption => "Delete index";
		public static string DbViewGeneralEditorPage_lbQueryText_Text => "Query text:";
		public static string DuplicateObjectForm_chkCopyData_Properties_Caption => "Copy data";
		public static string DuplicateObjectForm_lbDatabase_Text => "Database:";
		public static string DuplicateObjectForm_lbName_Text => "Name:";
		public static string DuplicateObjectForm_lbSchema_Text => "Schema:";
		public static string DuplicateObjectForm_this_Text => "This";
		public static string ErrorPanel_linkLabel_Text => "Label";
		public static string GeneralEditorPage_lbName_Text => "Name:";
		public static string GeneralEditorPage_lbOwner_Text => "Owner:";
		public static string NewObjectForm_btCancel_Text => "Cancel";
		public static string NewObjectForm_lbLocation_Text => "Location:";
		public static string NewObjectForm_lbName_Text => "Name:";
		public static string NewObjectForm_lbType_Text => "Type:";
		public static string NewObjectForm_miRefresh_Caption => "Refresh";
		public static string NewObjectForm_this_Text => "This";
		public static string ObjectRefactorPreviewForm_chkDoNotExecuteScript_Text => "Do not execute script";
		public static string ObjectRefactorPreviewForm_lbPreview_Text => "Preview:";
		public static string ObjectRefactorRenameForm_chkAllDatabases_Text => "All databases";
		public static string SelectListControl_lbAvailable_Text => "Available:";
		public static string SelectListControl_lbSelection_Text => "Selection:";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class DbEditorsSR
	{
		public static string AskCreateUk => "The column {0} is not unique in {1}. Create a unique key {2} on it?: {0}, {1}, {2}";
		public static string AskObjectRefactorAbort => "Ask object refactor abort";
		public static string ColumnViewCategoryComputed => "Column view category computed";
		public static string ColumnViewCategoryDataType => "Column view category data type";
		public static string ColumnViewCategoryMain => "Column view category main";
		public static string ColumnViewCategoryMiscellaneous => "Column view category miscellaneous";
		public static string ColumnViewComment => "Column view comment";
		public static string ColumnViewComputeExpression => "Column view compute expression";
		public static string ColumnViewComputed => "Column view computed";
		public static string ColumnViewDataType => "Column view data type";
		public static string ColumnViewDefault => "Column view default";
		public static string ColumnViewLength => "Column view length";
		public static string ColumnViewName => "Column view name";
		public static string ColumnViewNotNull => "Column view not null";
		public static string ColumnViewPersisted => "Column view persisted";
		public static string ColumnViewPrecision => "Column view precision";
		public static string ColumnViewPrimary => "Column view primary";
		public static string ColumnViewScale => "Column view scale";
		public static string ColumnViewUnique => "Column view unique";
		public static string Computed => "Computed";
		public static string ConstraintsViewColumnsColumn => "Constraints view columns column";
		public static string ConstraintsViewConstraintTypeColumn => "Constraints view constraint type column";
		public static string ConstraintsViewNameColumn => "Constraints view name column";
		public static string DbColumnsViewDataType => "Database columns view data type";
		public static string DbColumnsViewName => "Database columns view name";
		public static string DbColumnsViewNotNull => "Database columns view not null";
		public static string DbConstraint_EmptyColumns => "The constraint {0} has no columns.: {0}";
		public static string DbForeignKeyReferencedColumnsViewPrimary => "Database foreign key referenced columns view primary";
		public static string DbForeignKeyReferencedColumnsViewUnique => "Database foreign key referenced columns view unique";
		public static string DbForeignKey_EmptyReferencedColumns => "The foreign key {0} has no referenced columns.: {0}";
		public static string DbIndeterminateState => "Database indeterminate state";
		public static string DbIndexColumnsViewSortOrder => "Database index columns view sort order";
		public static string DbIndex_EmptyColumns => "The index {0} has no columns.: {0}";
		public static string DbObjectEditorForm_OwnerClusterName => "Owner cluster name";
		public static string DbObjectEditorForm_OwnerMaterializedViewName => "Owner materialized view name";
		public static string DbObjectEditorForm_OwnerTableName => "Owner table name";
		public static string DbObjectEditorForm_OwnerViewName => "Owner view name";
		public static string DbViewQueryDesignEditorPageTitle => "Database view query design editor page";
		public static string DbViewQueryTextEditorPageTitle => "Database view query text editor page";
		public static string DbVirtualForeignKeyEditorForm_Text => "Database virtual foreign key editor form";
		public static string DescriptionLabel => "Description label";
		public static string EditorRefactorQuestion => "Editor refactor question";
		public static string GenerateRefactorScript => "Generate refactor script";
		public static string IndexesViewColumns => "Indexes view columns";
		public static string IndexesViewName => "Indexes view name";
		public static string IndexesViewUnique => "Indexes view unique";
		public static string ObjectEditorColumnsTitle => "Object editor columns";
		public static string ObjectEditorConstraintsTitle => "Object editor constraints";
		public static string ObjectEditorGeneralTitle => "Object editor general";
		public static string ObjectEditorIndexesTitle => "Object editor indexes";
		public static string OwnerNameCannotBeEmpty => "Owner name cannot be empty";
		public static string PartitionAddBtnText => "Partition add btn text";
		public static string PartitionAlreadyExists => "The partition {0} already exists.: {0}";
		public static string PartitionControl_AddPartition => "Add partition";
		public static string PartitionControl_AddSubPartition => "Add sub partition";
		public static string PartitionControl_DeletePartition => "Delete partition";
		public static string PartitionControl_DeleteSubpartition => "Delete subpartition";
		public static string PartitionControl_PartitionQuantity => "Partition quantity";
		public static string PartitionControl_Remove => "Remove";
		public static string PartitionControl_SubPartitionQuantity => "Sub partition quantity";
		public static string PartitionTypeHash => "Partition type hash";
		public static string PartitionTypeKey => "Partition type key";
		public static string PartitionTypeLinearHash => "Partition type linear hash";
		public static string PartitionTypeLinearKey => "Partition type linear key";
		public static string PartitionTypeList => "Partition type list";
		public static string PartitionTypeListColumns => "Partition type list columns";
		public static string PartitionTypeNone => "Partition type none";
		public static string PartitionTypeRange => "Partition type range";
		public static string PartitionTypeRangeColumns => "Partition type range columns";
		public static string Partition_EnterPartition => "Enter partition";
		public static string RefactoringExecuting => "Refactoring executing";
		public static string RefactoringPrepare => "Refactoring prepare";
		public static string RenameTo => "Rename {0} to {1}: {0}, {1}";
		public static string SettingsLostWarning => "Settings lost warning";
		public static string Unnamed => "Unnamed";
	}

	/// <summary>
	/// Error messages of the object editors.
	/// </summary>
	public static class DbErrorsRes
	{
		public static string AlterFaultWarning => "Alter fault warning";
		public static string CannotCopyData => "Cannot copy data";
		public static string CannotCopyDataSomeColumns => "Data of some columns cannot be copied: {0}: {0}";
		public static string ColumnNameEmpty => "Column name empty";
		public static string ConstraintAlreadyExists => "The constraint {0} already exists.: {0}";
		public static string CreateFaultWarning => "Create fault warning";
		public static string DbColumnEditorForm_ColumnExists => "The column {0} already exists.: {0}";
		public static string DbColumnEditorForm_EmptyName => "Empty name";
		public static string DbColumnEditorForm_IndexExists => "The index {0} already exists.: {0}";
		public static string DbColumnEditorForm_InvalidDefault => "The default value of the column {0} is not valid.: {0}";
		public static string DbColumn_InvalidDataType => "Invalid data type";
		public static string DbObjectDocument_InvalidSourceText => "Invalid source text";
		public static string DbObjectDocument_SaveWithErrors => "Save with errors";
		public static string DbObjectDocument_ScriptChangesWithErrors => "Script changes with errors";
		public static string DbObjectDocument_SwitchToDesign => "Switch to design";
		public static string DbObjectEditor_EmptyName => "Empty name";
		public static string DbObjectSource_NoChangeDatabase => "No change database";
		public static string DbObjectSource_NoChangeSchema => "No change schema";
		public static string DbObjectSource_OnlyOnePk => "Only one pk";
		public static string DbObjectSource_OnlyTypeName => "Only type name";
		public static string DbTable_EmptyColumns => "The table {0} has no columns.: {0}";
		public static string DbViewEditor_EmptyQuery => "Empty query";
		public static string EmptyBody => "Empty body";
		public static string ErrorGeneral => "An error occurred: {0}: {0}";
		public static string ErrorProcedureIsRunning => "Error procedure is running";
		public static string InvalidValue => "Invalid value";
		public static string NameAlreadyUsed => "The name {0} is already used.: {0}";
		public static string ObjectEditorFactory_NotSupported => "Not supported";
		public static string ObjectExists => "{0} {1} already exists.: {0}, {1}";
		public static string ObjectNotExists => "The object {0} does not exist.: {0}";
		public static string ParseObjectErrorMessage => "Parse object error message";
		public static string PrimaryKeyAlreadyExists => "Primary key already exists";
		public static string QuestionCannotCopyData => "Question cannot copy data";
		public static string QuestionCannotCopyDataSomeColumns => "Question cannot copy data some columns";
		public static string RefactorAborted => "Refactor aborted";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class DbStringsRes
	{
		public static string DbForeignKeyInvalidColumn => "Database foreign key invalid column";
		public static string DbObjectDocument_SavingObject => "Saving {0}...: {0}";
		public static string DbObjectDocument_SavingObjectDone => "{0} saved.: {0}";
		public static string DuplicateObjectForm_Hide => "Hide";
		public static string ObjectAltered => "Object altered";
		public static string ObjectCreated => "Object created";
		public static string ObjectDuplicatedTo => "{0} was duplicated to {1}.: {0}, {1}";
		public static string ObjectRenamed => "{0} was renamed to {1}.: {0}, {1}";
		public static string PrimaryKeyAbbr => "Primary key abbr";
		public static string RefactorButtonText => "Refactor button text";
		public static string RefreshDatabasesItem => "Refresh databases item";
		public static string RenameButtonText => "Rename button text";
		public static string RenameObject => "Rename {0} {1}: {0}, {1}";
		public static string RenameObjectRefactor => "Rename {0} {1} to {2}. Objects that depend on it ({3}) will be updated: {4}: {0}, {1}, {2}, {3}, {4}";
		public static string RenameWithRefactoringDone => "Renaming with refactoring is done: {0}: {0}";
		public static string RenameWithRefactoringGenScript => "Rename with refactoring gen script";
		public static string RenameWithRefactoringGetDependentObjectsList => "Rename with refactoring get dependent objects list";
		public static string RenameWithRefactoringRunScript => "Rename with refactoring run script";
		public static string RenameWithRefactoringStart => "Renaming {0} to {1} with refactoring...: {0}, {1}";
		public static string ScriptChanges => "Script changes";
		public static string ScriptChangesToClipboard => "Script Changes to the Clipboard";
		public static string ScriptChangesToQuery => "Script Changes to a New SQL Window";
		public static string SqlFileFilter => "SQL files (*.sql)|*.sql";
		public static string TableAltered => "Table altered";
		public static string TableCreated => "Table created";
		public static string TriggerAltered => "Trigger altered";
		public static string TriggerCreated => "Trigger created";
		public static string UniqueKeyAbbr => "Unique key abbr";
		public static string ViewAltered => "View altered";
		public static string ViewCreated => "View created";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class SR
	{
		public static string AskCloseOnDelete => "The object {0} was deleted. Close its document?: {0}";
		public static string Continue => "Continue";
		public static string ExecuteSaveSuggestion => "Execute save suggestion";
		public static string ObjectModification => "The object {0} was modified. Save the changes?: {0}";
		public static string OperationsConflict => "Operations conflict";
		public static string OutsideObjectModification => "The object {0} was modified outside the editor. Reload it?: {0}";
		public static string SqlDocument_CloseExecuting => "Close executing";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class ProviderSR
	{
		public static string ObjectEditorOpenedYet => "An editor of {0} is already open.: {0}";
		public static string ParseUnknownIdentifier => "Unknown identifier: {0}: {0}";
		public static string ProjectCloseEditorOrNew => "The object {0} no longer exists. Close the editor or create it anew?: {0}";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class StringsRes
	{
		public static string DoNotShowMessageAgain => "Do not show message again";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class DataEditorSR
	{
		public static string DataViewControl_SaveCachedChanges => "Save cached changes";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class CommonServicesSR
	{
		public static string DeleteColumnCmdText => "Delete column cmd text";
		public static string MoveDownColumnCmdText => "Move down column cmd text";
		public static string MoveUpColumnCmdText => "Move up column cmd text";
		public static string PleaseWait => "Please wait...";
		public static string StopExecutionCmdText => "Stop execution cmd text";
		public static string StopExecutionCmdToolTip => "Stop execution cmd tool tip";
		public static string UpdateDatabaseCmdText => "Update database cmd text";
	}
}
