using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Devart.DbForge.Compare;
using Devart.DbForge.DbObjects.ObjectRefactor;
using Devart.DbForge.Sql;
using Devart.DbForge.UI;
using Devart.DbForge.Utils;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Common.AsyncOperation;
using Devart.Shell.Documents;

namespace Devart.DbForge.DbObjects
{
	/// Default implementation of IDbObjectEditHelper. Do basic work on db object editing
	public class DbObjectEditHelper : IDbObjectEditHelper, IErrorProvider
	{
		private IIocDependency<IComparisonService> FComparisonService;
		private IIocDependency<IDbObjectScriptGenerationHelper> FScriptGenerator;
		private IIocContainer FContainer;
		private ISchemaObjectNameConverter FNameConverter;
		protected const string NamePartsSeparator = "_";

		public DbObjectEditHelper(IIocContainer container)
		{
			FContainer = container;
			if (ServiceManager.Features.IsAvailable("DbObjectRefactoring"))
				fRefactor = container.Resolve<IDbObjectRefactor>();
			FComparisonService = container.CreateDependency<IComparisonService>();
			FScriptGenerator = container.CreateDependency<IDbObjectScriptGenerationHelper>();
			// Keys are ObjectType strings. GetDefaultName indexes this by ObjectType, so an object
			// type not listed here throws KeyNotFoundException there.
			DefaultObjectNamesByType = new Dictionary<string, string>();
			DefaultObjectNamesByType.Add("Column", "column");
			DefaultObjectNamesByType.Add("ForeignKey", "FK");
			DefaultObjectNamesByType.Add("Primary", "PK");
			DefaultObjectNamesByType.Add("UniqueKey", "KEY");
			DefaultObjectNamesByType.Add("CheckConstraint", "CK");
			DefaultObjectNamesByType.Add("DefaultConstraint", "DC");
			DefaultObjectNamesByType.Add("Index", "IDX");
		}

		#region IDbObjectEditHelper Members
		/// Defines whether object editor will save source objects by custom realization or they will be saved automatically in DbExplorerDockForm.
		/// 
		/// Usually source object fields are saved automatically in DbExplorerDockForm. If it is not possible to track changes made into 
		/// code document or other editor then editor save commands are buggy and you need to save specific object by your code then CustomSaveSourceObjects has to return true.<br />
		/// Default value of CustomSaveSourceObjects is false.
		public virtual bool CustomSaveSourceObjects
		{
			get { return false; }
		}

		protected IIocContainer Container
		{
			get { return FContainer; }
		}

		protected ISchemaObjectNameConverter NameConverter
		{
			get
			{
				if (FNameConverter == null)
					FNameConverter = Container.Resolve<ISchemaObjectNameConverter>();
				return FNameConverter;
			}
		}

		/// <summary>
		/// Generated names, including their numeric indexer, are cut to this length by
		/// AddIndexerToObjName.
		/// </summary>
		protected virtual int GeneratedNameMaxLength { get { return 30; } }

		protected virtual bool UseComparisonServiceForSimpleRenaming { get { return false; } }

		protected Dictionary<string, string> DefaultObjectNamesByType { get; private set; }

		/// <summary>
		/// Only columns and indexes are checked against their siblings in the owner table, which
		/// must be an IDbTable. The object's own current name is in that list too, so renaming to
		/// an equal name throws.
		/// </summary>
		private void ValidateNewName(IDbObject dbObject, string NewName, ISchemaObjectNameConverter converter)
		{
			switch (dbObject.ObjectType)
			{
				case "Column":
					foreach (IDbColumn column in ((IDbTable)dbObject.OwnerObject).Columns)
						if (converter.Compare(NewName, column.Name, ValidateOptions.SimpleQuotes) == 0)
							throw new MessageException(string.Format(DbErrorsRes.DbColumnEditorForm_ColumnExists, NewName));
					break;
				case "Index":
					foreach (IDbIndex index in ((IDbTable)dbObject.OwnerObject).Indexes)
						if (converter.Compare(NewName, index.Name, ValidateOptions.SimpleQuotes) == 0)
							throw new MessageException(string.Format(DbErrorsRes.DbColumnEditorForm_IndexExists, NewName));
					break;
				default:
					break;
			}
		}

		public void RenameObject(IDbObject dbObject, string newName, bool askRefactoring, bool allDatabases)
		{
			ISchemaObjectNameConverter converter = Container.Resolve<ISchemaObjectNameConverter>();
			ValidateNewName(dbObject, newName, converter);
			// Validate may quote the name for the question text. The quotes are cleared again
			// before the name is applied or passed to refactoring.
			newName = converter.Validate(newName, ValidateOptions.SimpleQuotes | ValidateOptions.LeftBracket);
			bool refactorConfirmed = false;
			if (ServiceManager.Features.IsAvailable("DbObjectRefactoring") &&
			    dbObject.ServerInformation.IsPropertySupported("SupportsDbObjectRefactoring") &&
			    ((DbObject)dbObject).SupportsRefactoring)
			{
				string question = string.Format(CultureInfo.CurrentCulture, DbStringsRes.RenameObjectRefactor,
				                                dbObject.Name, newName, DbStringsRes.RenameButtonText.Replace("&", string.Empty),
				                                DbStringsRes.RefactorButtonText.Replace("&", string.Empty),
				                                GlossaryRes.CancelButton.Replace("&", string.Empty));
				// Buttons are 0 Rename, 1 Refactor, 2 Cancel. Without a prompt result stays 1, so
				// askRefactoring == false goes straight to refactoring.
				int result = 1;
				if (askRefactoring)
					result = ServiceManager.Messages.ShowMessage(null, question, Application.SafeTopLevelCaptionFormat,
					                                             DbHelpKeywords.DbRefactoringAskRenameDbEditorDialog,
					                                             new[]
					                                             	{
					                                             		DbStringsRes.RenameButtonText, DbStringsRes.RefactorButtonText,
					                                             		GlossaryRes.CancelButton
					                                             	}, 0, 2, MessageIcon.Question);
				// Choosing Rename here skips the second confirmation below. Cancel returns without
				// renaming.
				if (result == 0)
					refactorConfirmed = true;
				else if (result == 1)
				{
					ServiceManager.Wait.Start();
					try
					{
						dbObject.CheckObjectValid();
						IDbObjectDescriber describer = Container.Resolve<IDbObjectDescriber>();
						// The object is described before the refactor script is built, so
						// dependency analysis sees its current details.
						describer.ForceRefresh = false;
						describer.DescribeSingleObject(dbObject);
					}
					finally
					{
						ServiceManager.Wait.Stop();
					}
					newName = converter.ClearQuotes(newName);
					GetRefactorScript(dbObject, null, newName, true, true, allDatabases);
					// Runs after the refactor so the previous name no longer pairs items in
					// CheckRefactorCollectionItemsChanges.
					UpdateOldName(dbObject);
					return;
				}
				else
					return;
			}
			if (refactorConfirmed || ServiceManager.Messages.AskQuestion(null,
				string.Format(DbStringsRes.RenameObject, dbObject.Name, newName)))
			{
				newName = converter.ClearQuotes(newName);
				RenameObjectSimply(dbObject, newName);
			}
		}

		public void RenameObjectWithRefactoring(IDbObject dbObject)
		{
			ObjectRefactorRenameForm form = new ObjectRefactorRenameForm(FContainer, dbObject);
			form.ShowDialog();
		}

		/// Gets SQL script of modification of object state to new state. 
		/// Modification of object state means changing of object name or other property of object without database connection or server information.
		///True - edit an existing object? false - create a new object
		///DbObject of the parent object which will be used only in relation of parent and child objects.
		///DbObject for which {ModifyDbObject} is invoked.
		///It is the same as source object (if isEdit == true) or its owner object otherwise.
		///It is the same as target object (if isEdit == true) or its owner object otherwise.
		///SQL script
		/// This method can be usefull for text formats to find the difference in object attribute without users interaction.<br />
		/// Usually visual editor have fields for object modification (for example ScriptBox for text format). To do all modification changes (visible for user or did into text script),
		/// SQL script of object modification is generated and visual editor required to apply it to object further.<br />
		/// <b>If database server support alteration of objects then the SQL script will generated automatically. In other cases you have to generate it manually.</b>
		public string GetPostScript(bool isEdit, DbObject ownerDbObject, DbObject dbObject, DbObject localOwnerDbObject, DbObject localDbObject, ISchemaComparisonOptions options)
		{
			string postScript = string.Empty;
			ServiceManager.Wait.Start();
			try
			{
				// A non-null owner takes priority over isEdit: the child is then scripted as a
				// change of its owner. A new object without an owner is compared against a null
				// target, which yields its creation script.
				bool isCreateOwnerObject = ownerDbObject != null;
				if (isEdit || isCreateOwnerObject)
					postScript = isCreateOwnerObject
								 	? GetCompareScript(localOwnerDbObject, ownerDbObject, options)
									: GetCompareScript(localDbObject, dbObject, options);
				else
					postScript = GetCompareScript(localDbObject, null, options);
			}
			finally
			{
				ServiceManager.Wait.Stop();
			}
			return postScript;
		}

		/// Builds the modification script and executes it for the edited object.
		public bool Post(bool isEdit, DbObject ownerDbObject, DbObject dbObject, DbObject localOwnerDbObject, DbObject localDbObject, ISchemaComparisonOptions options)
		{
			// With an owner the script runs against the local owner object, otherwise against the
			// local object itself.
			return Post(GetPostScript(isEdit, ownerDbObject, dbObject, localOwnerDbObject, localDbObject, options),
			            ownerDbObject != null ? localOwnerDbObject : localDbObject);
		}

		/// Do actual save/create database object.
		///Text of script that should be executed as save action
		///Database object to save
		///True if script is executed, otherwise - false
		/// After post is completed object editor should be in non modified state (IDbObject.Modified is equal to false).<br />
		/// Usually, you execute the script in DbObjectManager of database server where database object places.
		public bool Post(string text, IDbObject editDbObject)
		{
			// An empty script executes nothing, logs nothing and reports false.
			if (string.IsNullOrEmpty(text))
				return false;

			ServiceManager.Wait.Start();
			try
			{
				try
				{
					DbForgeUtils.AddSqlToOutput(editDbObject.ConnectionSupport, editDbObject, "", false);
					QueryHelper.ExecuteScript(editDbObject.ConnectionSupport, text);
					return true;
				}
				catch (Exception e)
				{
					QueryHelper.OutputTextToSqlLog(OutputMessageType.Error,
					                               string.Format(CultureInfo.CurrentCulture, DbErrorsRes.ErrorGeneral, e.Message),
					                               false, editDbObject.ServerInformation);
					throw;
				}
				finally
				{
					// The completion line is written even when execution failed, after the error
					// line, and the exception is still rethrown.
					QueryHelper.OutputTextToSqlLog(OutputMessageType.Output,
					                               string.Format(CultureInfo.CurrentCulture, DbStringsRes.DbObjectDocument_SavingObjectDone,
					                                             editDbObject.FullName), false, editDbObject.ServerInformation);
				}
			}
			finally
			{
				ServiceManager.Wait.Stop();
			}
		}

		public bool CheckNeedRebuild(IDbObject dbObject, IDbObject localDbObject, ISchemaComparisonOptions options)
		{
			// Either object missing means no rebuild. Otherwise only a difference whose
			// RebuildType is Rebuild counts. The local object is the comparison source and the
			// database object the target.
			if (dbObject == null || localDbObject == null)
				return false;

			//create comparer of current connection server version
			ISchemaComparer comparer =
				ServiceManager.GetContainer(dbObject.ConnectionSupport.Provider).Resolve<IComparisonService>().Container.Resolve
					<ISchemaComparer>();
			//find different between objects
			IDbDifference difference = comparer.GetDifference(localDbObject, dbObject, options, null);
			return difference != null && difference.RebuildType == RebuildType.Rebuild;
		}

		public void AskCheckNeedRebuild()
		{
			// Continue (0) returns normally. Cancel (1) aborts the caller with
			// OperationCanceledException.
			if (ServiceManager.Messages.ShowMessage(null, DbEditorsSR.SettingsLostWarning, Application.SafeTopLevelCaptionFormat, new[] {SR.Continue, GlossaryRes.CancelButton},
													0, 1, MessageIcon.Warning) == 1)
				throw new OperationCanceledException();
		}
		#endregion

		private static void UpdateOldName(IDbObject dbObject)
		{
			if (dbObject is DbColumn)
				((DbColumn)dbObject).OldName = string.Empty;
			else if (dbObject is DbIndex)
				((DbIndex)dbObject).OldName = string.Empty;
		}


		private string GetCompareScript(DbObject sourceObject, DbObject targetObject, ISchemaComparisonOptions options)
		{
			string script;
			if (FComparisonService == null)
				script = sourceObject.GetAlterText(targetObject);
			else
				script = FComparisonService.Value.GetAlterScript(sourceObject, targetObject, options, true, false, true);
			return script;
		}


		#region IDbObjectEditHelper Members
		/// Gets script header that should be written before any database object script.
		///IDataConnectionSupport object that allow to get information about server.
		///Whether a script extensions should be added to the header. By default, script extensions is not added.
		///Script header
		public virtual string GenerateScriptHeader(IDataConnectionSupport connectionSupport, ScriptHeaderExtensions scriptHeaderExtensions = ScriptHeaderExtensions.None)
		{
			// Only the AddScriptExtension flag is passed on. Other flags such as AddEofs have no
			// effect in this base implementation.
			return DbForgeUtils.GenerateScriptHeader(connectionSupport, (scriptHeaderExtensions & ScriptHeaderExtensions.AddScriptExtension) == ScriptHeaderExtensions.AddScriptExtension);
		}
		#endregion

		public bool NeedToGenerateReferencedKey(IDbForeignKey localForeignKey, IDbTable refTable)
		{
			// True when the server does not report SupportsUniqueIndexesForFK. Then unique-key
			// constraints are searched; otherwise unique indexes are.
			bool supportsUniqueIndexesForFK =
				!((DbObject)refTable).ServerInformation.IsPropertySupported(
				 "SupportsUniqueIndexesForFK");
			DbTable table = (DbTable)refTable;
			bool existingReferencedIndexFound = false;
			if (table.PrimaryKey != null)
				existingReferencedIndexFound =
					CheckKeyEquality(table.PrimaryKey.Columns, localForeignKey.ReferencedColumns);
			if (!existingReferencedIndexFound)
			{
				if (supportsUniqueIndexesForFK)
				{
					foreach (object item in refTable.Constraints)
						if ((item is IDbConstraint) && ((IDbConstraint)item).Type == "UniqueKey" &&
						    CheckKeyEquality((DbObjectCollection)((IDbConstraint)item).Columns, localForeignKey.ReferencedColumns))
						{
							existingReferencedIndexFound = true;
							break;
						}
				}
				else
				{
					for (int i = 0; i < refTable.Indexes.Count; i++)
					{
						DbIndex index = table.Indexes[i];
						if (index.Unique && CheckKeyEquality(index.Columns, localForeignKey.ReferencedColumns))
						{
							existingReferencedIndexFound = true;
							break;
						}
					}
				}
			}
			// True when neither the primary key nor a unique key or index covers the referenced
			// columns in the same order.
			return !existingReferencedIndexFound;
		}

		/// <summary>
		/// Requires equal counts and each referenced column at the same position. For example, key
		/// (A, B) against referenced (B, A) is false.
		/// </summary>
		private static bool CheckKeyEquality(DbObjectCollection dbIndexColumns, IList<string> localRefIndexColumns)
		{
			if (localRefIndexColumns.Count != dbIndexColumns.Count)
				return false;
			for (int i = 0; i < localRefIndexColumns.Count; i++)
			{
				if (dbIndexColumns.IndexOf(localRefIndexColumns[i]) != i)
					return false;
			}
			return true;
		}

		public string GenerateReferencedUniqueKeyName(IDbForeignKey localForeignKey, IDbTable refTable)
		{
			// For example, table Orders with the single referenced column Id gives "UK_Orders_Id".
			// With several columns it stays "UK_Orders". The result is then made distinct among
			// the table's indexes.
			string defaultName = "UK_" + refTable.Name;
			if (localForeignKey.ReferencedColumns.Count == 1)
				defaultName += NamePartsSeparator + localForeignKey.ReferencedColumns[0];
			defaultName = DbObjectCollection.GetDefaultObjectName(refTable.Indexes, true, defaultName);
			return defaultName;
		}

		public bool ConfirmForeignKeyIndexCreation(IDbForeignKey foreignKey)
		{
			bool dummy;
			return ConfirmForeignKeyIndexCreation(foreignKey, false, out dummy);
		}

		public bool ConfirmForeignKeyIndexCreation(IDbForeignKey foreignKey, bool yesToAllOption, out bool confirmAllIndexes)
		{
			confirmAllIndexes = false;

			DbForeignKey dbFk = (DbForeignKey)foreignKey;
			// The stored option means "ask", so it is negated. When not asking, the last stored
			// answer in CanCreateForeignKeyIndex is reused.
			bool doNotAskAgain = !(bool)ServiceManager.Options.GetValue("DbEditor", "AskCreateForeignKeyIndex");
			bool confirmed;

			if (doNotAskAgain)
				confirmed = (bool)ServiceManager.Options.GetValue("DbEditor", "CanCreateForeignKeyIndex");
			else
			{
				StringBuilder referencedObjFullName = new StringBuilder();
				if (!string.IsNullOrEmpty(foreignKey.ReferencedTableDatabase))
					referencedObjFullName.Append(foreignKey.ReferencedTableDatabase);
				if (!string.IsNullOrEmpty(foreignKey.ReferencedTableSchema))
				{
					if (referencedObjFullName.Length > 0)
						referencedObjFullName.Append('.');
					referencedObjFullName.Append(foreignKey.ReferencedTableSchema);
				}
				string question = string.Format(CultureInfo.CurrentCulture,
					DbEditorsSR.AskCreateUk,
					foreignKey.Name, referencedObjFullName.ToString(), foreignKey.ReferencedTableName);

				// No is always the last button. Yes to all is index 1 only when offered.
				string[] buttons = yesToAllOption ? new string[]{ GlossaryRes.YesButton, GlossaryRes.YesToAllButton, GlossaryRes.NoButton}
													: new string[]{ GlossaryRes.YesButton, GlossaryRes.NoButton };
				int res = ServiceManager.Messages.ShowMessage(null, question, string.Empty,
					DbHelpKeywords.CreateNewIndexMessage, buttons, 0, buttons.Length - 1, MessageIcon.Question,
						StringsRes.DoNotShowMessageAgain, ref doNotAskAgain);

				confirmed = (res != buttons.Length - 1);
				confirmAllIndexes = yesToAllOption && res == 1;
				// "Do not ask again" is stored only on a positive answer, so declining keeps the
				// question coming. The answer itself is stored every time the dialog is shown.
				if (confirmed)
					ServiceManager.Options.SetValue("DbEditor", "AskCreateForeignKeyIndex", !doNotAskAgain);

				ServiceManager.Options.SetValue("DbEditor", "CanCreateForeignKeyIndex", confirmed);
			}
			return confirmed;
		}

		public virtual string GetAlterTableScript(IDbTable sourceTable, IDbObject targetTable, ISchemaComparisonOptions options)
		{
			// A null options argument means minimal synchronization options.
			if (options == null)
				options = FScriptGenerator.Value.CreateMinimalSynchronizationOptions();
			return FComparisonService.Value.GetAlterScript(sourceTable, targetTable, options, true, false, true);
		}

		public virtual IDbObject FindSubDbObject(IDbObject ownerDbObject, string objectType, string name)
		{
			IDbTable ownerTable = ownerDbObject as IDbTable;
			if (ownerTable != null)
			{
				switch (objectType)
				{
					case "Column":
						return (ownerTable.Columns[name]);

					case "Index":
						return
							(ownerTable.Indexes[((DbObjectCollection)ownerTable.Indexes).IndexOf(name)]);

					case "Primary":
					case "UniqueKey":
					case "ForeignKey":
					case "DefaultConstraint":
					case "CheckConstraint":
						return (ownerTable.Constraints[((DbObjectCollection)ownerTable.Constraints).IndexOf(name)]);
				}
			}
			throw new NotImplementedException(String.Format(CultureInfo.InvariantCulture,
			                                                 "Can't find '{0}'({1}) in '{2}'({3})", name, objectType,
			                                                 ownerDbObject.Name, ownerDbObject.ObjectType));
		}

		/// <summary>
		/// Works on clones: the clone gets the new name and is diffed against the live object,
		/// which is left unchanged. For a sub-object, its owner is cloned and the diff is taken
		/// between owners.
		/// </summary>
		private string DoRenameObject(IDbObject dbObject, string newName, out IDbObject savedDbObject)
		{
			Guard.ArgumentNotNull(FComparisonService, "Comparison service");
			IDbObject oldDbObject = null;
			IDbObject workDbObject = null;
			if (dbObject.OwnerObject == null)
			{
				savedDbObject = dbObject.CloneTo(null);
				workDbObject = savedDbObject;
				oldDbObject = dbObject;
			}
			else
			{
				savedDbObject = FindSubDbObject(dbObject.OwnerObject.CloneTo(null), dbObject.ObjectType, dbObject.Name);
				workDbObject = savedDbObject.OwnerObject;
				oldDbObject = dbObject.OwnerObject;
			}
			savedDbObject.Name = newName;
			if (savedDbObject is IDbSystemNamedObject)
			{
				IDbSystemNamedObject systemNamedObject = (IDbSystemNamedObject)savedDbObject;
				// Clearing the flag lets the new name count as explicit rather than
				// system-generated.
				if (systemNamedObject.IsSystemNamed)
					systemNamedObject.IsSystemNamed = false;
			}
			return FComparisonService.Value.GetAlterScript(workDbObject, oldDbObject, FScriptGenerator.Value.CreateMinimalSynchronizationOptions(), true, false, true);
		}

		protected virtual void RenameObjectSimply(IDbObject dbObject, string newName)
		{
			string oldName = dbObject.Name;
			try
			{
				if (FComparisonService != null && this.UseComparisonServiceForSimpleRenaming)
				{
					IDbObject savedDbObject;
					string script = DoRenameObject(dbObject, newName, out savedDbObject);
					// An empty script ends the rename silently, with no output message.
					if (string.IsNullOrEmpty(script))
						return;
					IDataConnectionSupport cs = dbObject.ConnectionSupport;
					QueryHelper.ExecuteScript(cs, script);
					// Read after the script ran but before Name changes: RenameObject needs both
					// the new and the old full name.
					string oldFullName = dbObject.FullName;
					dbObject.Name = newName;
					cs.DbObjectManager.RenameObject(dbObject, savedDbObject.FullName, oldFullName);
					if (dbObject.OwnerObject == null)
						cs.DbObjectManager.ModifyObject(dbObject);
					else
						cs.DbObjectManager.ModifyObject(dbObject.OwnerObject);
				}
				else
					dbObject.Rename(newName);
				ServiceManager.Output.OutputString("General",
				                                   string.Format(CultureInfo.CurrentCulture, DbStringsRes.ObjectRenamed, oldName,
				                                                 newName),
				                                   ServiceManager.Output.ActivePane != "SqlLog");
			}
			catch (Exception e)
			{
				// Failures are logged to the SQL log and rethrown to the caller.
				QueryHelper.OutputTextToSqlLog(OutputMessageType.Error,
				                               string.Format(CultureInfo.CurrentCulture, DbErrorsRes.ErrorGeneral, e.Message), false,
				                               dbObject.ServerInformation);
				throw;
			}
		}
		#region Refactor
		/// <summary>
		/// Fields below hold the state of one refactoring at a time. GetRefactorScript resets them
		/// at its start.
		/// </summary>
		protected IList<IDbObjectRefactorEntry> Entries { get; set; }

		private ISqlDocument FDocument;
		IError FFirstError;
		private IDataConnectionSupport FConnectionSupport;
		private IDictionary<IDbObject, GetScriptAction> FScriptGetters;
		private string FSqlReady;
		private IAsyncSqlOperation FSqlExecutor;
		private IDbObjectRefactor fRefactor;
		private BackgroundWorker FScriptExecutor;
		protected IAsyncSqlOperation SqlExecutor
		{
			get { return FSqlExecutor; }
			set { FSqlExecutor = value; }
		}

		private ISqlDocument Document
		{
			get
			{
				// Created on first use and reused for every later refactor script and error shown
				// by this helper.
				if (FDocument == null)
					FDocument = (ISqlDocument)ServiceManager.Documents.
						CreateDocument(DocumentUtils.GenerateSqlMoniker("REFACTOR_SCRIPT", "Code"),
						"Code", Guid.Empty, true, null, null, null);
				return FDocument;
			}
		}

		/// Asks whether to refactor dependent objects unless IDbObject.ObjectState of both objects is equal to None
		/// <description>true if need to refactor dependent objects, otherwise - false.</description>
		public bool AskRefactorDependentObjects(IDbObject ownerDbObject, IDbObject ownerLocalDbObject)
		{
			// The renamed-objects check runs with no collection, so it stops at the first
			// difference. When both objects are in state None no question is asked. Yes, No and
			// Cancel map to true, false and OperationCanceledException.
			if (ownerDbObject.ServerInformation.IsPropertySupported("SupportsDbObjectRefactoring") &&
				GetRefactorRenamedObjects(ownerDbObject, ownerLocalDbObject, null,
					ServiceManager.GetContainer(ownerDbObject.ConnectionSupport.Provider).Resolve<ISchemaObjectNameConverter>()))
			{
				if (ownerDbObject.ObjectState == DbObjectState.None && ownerLocalDbObject.ObjectState == DbObjectState.None)
					return false;
				switch (ServiceManager.Messages.ShowMessage(null, DbEditorsSR.EditorRefactorQuestion, Application.SafeTopLevelCaptionFormat,
						DbHelpKeywords.DbRefactoringAskRenameDbExplorerDialog, new[] { GlossaryRes.YesButton, GlossaryRes.NoButton, GlossaryRes.CancelButton }, 0,
						2, MessageIcon.Question))
				{
					case 0:
						return true;
					case 1:
						return false;
					case 2:
						throw new OperationCanceledException();
				}
			}
			return false;
		}

		/// <summary>
		/// With a null collection this is a yes/no probe that returns at the first renamed item.
		/// With a collection it records every renamed pair, keyed by database object with the local
		/// object as value, including the columns and indexes of a table.
		/// </summary>
		public bool GetRefactorRenamedObjects(IDbObject dbObject, IDbObject localObject, IDictionary<IDbObject, object> collection, ISchemaObjectNameConverter nameConverter)
		{
			bool isDifferent = ((DbObject)dbObject).SupportsRefactoring &&
				nameConverter.Compare(dbObject.Name, localObject.Name, ValidateOptions.SimpleQuotes) != 0;
			if (isDifferent && collection != null)
				collection[dbObject] = localObject;
			if ((isDifferent && collection == null) || dbObject.ObjectType != "Table")
				return isDifferent;
			DbTable collectionOwner = (DbTable)dbObject;
			DbTable collectionSource = (DbTable)localObject;
			isDifferent |= CheckRefactorCollectionItemsChanges(collectionOwner.Columns, collectionSource.Columns, collection, nameConverter);
			if (isDifferent && collection == null)
				return isDifferent;
			isDifferent |= CheckRefactorCollectionItemsChanges(collectionOwner.Indexes, collectionSource.Indexes, collection, nameConverter);

			return isDifferent;
		}

		/// <summary>
		/// Pairs each local item with its database counterpart through the local OldName. Items not
		/// yet created, items that do not support refactoring, and types other than columns and
		/// indexes are never paired.
		/// </summary>
		private static bool CheckRefactorCollectionItemsChanges(DbObjectCollection collectionOwner, DbObjectCollection collectionSource,
			IDictionary<IDbObject, object> refactorObject, ISchemaObjectNameConverter nameConverter)
		{
			bool isDifferent = false;
			foreach (DbObject localItem in collectionSource)
				if (!localItem.IsNotCreated && localItem.SupportsRefactoring)
				{
					string itemOldName = null;
					DbColumn dbColumn = localItem as DbColumn;
					if (dbColumn != null)
						itemOldName = dbColumn.OldName;
					else
					{
						DbIndex dbIndex = localItem as DbIndex;
						if (dbIndex != null)
							itemOldName = dbIndex.OldName;
					}
					int itemIndex = collectionOwner.IndexOf(itemOldName);
					DbObject dbItem = itemIndex == -1 ? null : collectionOwner[itemIndex];
					if (dbItem != null && nameConverter.Compare(dbItem.Name, localItem.Name, ValidateOptions.SimpleQuotes) != 0)
					{
						isDifferent = true;
						if (refactorObject != null)
							refactorObject[dbItem] = localItem;
						else
							return true;
					}
				}
			return isDifferent;
		}

		private void DisplaySqlText(string text)
		{
			if (Document != null)
			{
				((ITextEditor)Document.Views["Code"].Control).Text = text;
				ServiceManager.Windows.CreateDocumentWindow(Document);
				Document.Window.Activate();
				if (FFirstError != null)
					NavigateToError(FFirstError);
			}
		}

		/// <summary>
		/// The preview form is modal and blocks until the asynchronous phases close it. A null
		/// localDbObject means renaming to newName; otherwise the target state is taken from the
		/// local object.
		/// </summary>
		public string GetRefactorScript(IDbObject dbObject, IDbObject localDbObject, string newName,
			bool allowChangeScriptAction, bool visualizeForUpdate, bool allDatabases, IDictionary<IDbObject, GetScriptAction> scriptGetters = null)
		{
			if (dbObject == null)
				return string.Empty;
			string oldName = dbObject.FullName;
			string s = string.Format(CultureInfo.CurrentCulture, DbStringsRes.RenameWithRefactoringStart, oldName, localDbObject == null ? newName : localDbObject.Name);
			ServiceManager.Output.OutputString("General", s, false);
			FConnectionSupport = dbObject.ConnectionSupport;
			FScriptGetters = scriptGetters;
			FFirstError = null;
			// Handlers unsubscribe themselves, so each call adds exactly one subscription.
			fRefactor.GetEntriesDone += OnGetEntriesDone;
			ServiceManager.Output.OutputString("General", DbStringsRes.RenameWithRefactoringGetDependentObjectsList, false);
			if (localDbObject == null)
				fRefactor.GetEntriesAsync(dbObject, newName, allDatabases);
			else
				fRefactor.GetEntriesAsync(dbObject, localDbObject, allDatabases);
			SqlExecutor = null;

			bool canceled = false;
			// The entries may already be done before this form exists, which is why
			// OnGetEntriesDone checks fPreviewForm for null.
			fPreviewForm = new ObjectRefactorPreviewForm(FContainer.ResolveDbLanguage(),
				allowChangeScriptAction, visualizeForUpdate);
			fPreviewForm.Phase = RefactorPhase.DependencyCheck;
			fPreviewForm.ApplyRefactor += fPreviewForm_ApplyRefactor;
			fPreviewForm.CancelRefactor += fPreviewForm_CancelRefactor;
			try
			{
				fPreviewForm.ShowDialog();
			}
			finally
			{
				fPreviewForm.ApplyRefactor -= fPreviewForm_ApplyRefactor;
				fPreviewForm.CancelRefactor -= fPreviewForm_CancelRefactor;
				// Only the Canceled phase becomes OperationCanceledException. A failed run returns
				// FSqlReady.
				canceled = fPreviewForm.Phase == RefactorPhase.Canceled;
				fPreviewForm.Dispose();
				fPreviewForm = null;
			}
			s = string.Format(CultureInfo.CurrentCulture, DbStringsRes.RenameWithRefactoringDone, oldName);
			ServiceManager.Output.OutputString("General", s, false);
			if (canceled)
				throw new OperationCanceledException();
			return FSqlReady;
		}

		private void fPreviewForm_CancelRefactor(object sender, EventArgs e)
		{
			if (FScriptExecutor != null)
				FScriptExecutor.CancelAsync();
			fRefactor.CancelAsync();
		}

		private ObjectRefactorPreviewForm fPreviewForm;

		private void fPreviewForm_ApplyRefactor(object sender, EventArgs e)
		{
			Entries = fPreviewForm.Entries;
			fPreviewForm.Phase = RefactorPhase.ScriptGeneration;
			fRefactor.GenerateScriptDone += OnGenerateScriptDone;
			if (FScriptGetters != null)
				foreach (IDbObjectRefactorEntry entry in Entries)
				{
					// Script getters are keyed by the top-level object: the owner of the renamed
					// object, or the object itself. Entries without a getter get null.
					IDbObject dbObj = entry.MainItem.RenamingOriginalObject.OwnerObject == null
										? entry.MainItem.RenamingOriginalObject
										: entry.MainItem.RenamingOriginalObject.OwnerObject;
					entry.MainObjectScriptGetter = FScriptGetters.ContainsKey(dbObj)
													? FScriptGetters[dbObj]
													: null;
				}
			ServiceManager.Output.OutputString("General", DbStringsRes.RenameWithRefactoringGenScript, false);
			fRefactor.GenerateScriptAsync(Entries);
		}

		private void OnGetEntriesDone(object sender, GetEntriesDoneEventArgs e)
		{
			((IDbObjectRefactor)sender).GetEntriesDone -= OnGetEntriesDone;
			// An error closes the preview with phase Failed. Cancellation only writes to the
			// output.
			if (e.Error != null)
			{
				ServiceManager.HandleException(sender, e.Error);
				if (fPreviewForm != null)
				{
					fPreviewForm.Phase = RefactorPhase.Failed;
					fPreviewForm.Close();
				}
				return;
			}
			if (e.Cancelled)
			{
				ServiceManager.Output.OutputString("General", DbErrorsRes.RefactorAborted, true);
				return;
			}
			Entries = e.Entries;
			if (fPreviewForm != null)
			{
				fPreviewForm.Entries = Entries;
				fPreviewForm.Phase = RefactorPhase.DependenciesReady;
			}
		}

		private void OnGenerateScriptDone(object sender, GenerateScriptDoneEventArgs e)
		{
			fRefactor.GenerateScriptDone -= OnGenerateScriptDone;
			if (e.Error != null)
			{
				ServiceManager.HandleException(this, e.Error);
				fPreviewForm.Phase = RefactorPhase.Failed;
				fPreviewForm.Close();
				return;
			}
			if (e.Cancelled)
			{
				ServiceManager.Output.OutputString("General", DbErrorsRes.RefactorAborted, true);
				fPreviewForm.Phase = RefactorPhase.Canceled;
				fPreviewForm.Close();
				return;
			}
			FSqlReady = e.Script;
			StringBuilder tempSqlScript = new StringBuilder();
			if (FScriptGetters == null)
			{
				// The script is split by ProcessScript, which the base class passes through whole.
				// The pieces are joined with a blank line, and one line break is dropped when a
				// piece already starts with a newline. For example, "A" and "B" give "A", a blank
				// line, then "B".
				ProcessScript(e.Script, tempScript =>
				{
					if (tempSqlScript.Length > 0)
					{
						tempSqlScript.AppendLine();
						if (!tempScript.StartsWith(Environment.NewLine, StringComparison.CurrentCultureIgnoreCase))
							tempSqlScript.AppendLine();
					}
					tempSqlScript.Append(tempScript);
				});
				FSqlReady = tempSqlScript.ToString();
			}

			if (fPreviewForm.ExecuteScript)
			{
				fPreviewForm.Phase = RefactorPhase.ScriptExecution;
				FSqlExecutor = Container.Resolve<ISqlExecutor>();
				FSqlExecutor.ConnectionSupport = FConnectionSupport;
				FSqlExecutor.ErrorProvider = this;
				FSqlExecutor.SetProperty("ShowErrorMessages", false);
				// Errors reach AddError through ErrorProvider and set FFirstError, which decides
				// success in DoRenameAndRefactor_RunWorkerCompleted.
				FSqlExecutor.SetProperty("PropertyStopOnError", true);
				FSqlExecutor.Moniker = "moniker";
				FScriptExecutor = new BackgroundWorker();
				FScriptExecutor.WorkerSupportsCancellation = true;
				FScriptExecutor.DoWork += delegate(object tempSender, DoWorkEventArgs tempArgs)
				{
					// Without getters each piece runs as its own batch. With getters the whole
					// script runs once.
					if (FScriptGetters == null)
						ProcessScript(e.Script, sql =>
						{
							FSqlExecutor.Sql = sql;
							((Devart.Shell.Common.AsyncOperation.AsyncOperation)FSqlExecutor).Start(true);
						});
					else
					{
						FSqlExecutor.Sql = FSqlReady;
						((Devart.Shell.Common.AsyncOperation.AsyncOperation)FSqlExecutor).Start(true);
					}
				};
				FScriptExecutor.RunWorkerCompleted +=
					new RunWorkerCompletedEventHandler(DoRenameAndRefactor_RunWorkerCompleted);
				ServiceManager.Output.OutputString("General", DbStringsRes.RenameWithRefactoringRunScript, false);
				FScriptExecutor.RunWorkerAsync(FSqlReady);
			}
			else
			{
				// Read while the form is shown: Mono hides a modal form at Close, and its check box then reads as not visible.
				bool showScript = fPreviewForm.ShowScript;
				fPreviewForm.Phase = RefactorPhase.Completed;
				fPreviewForm.Close();

				ICodeFormatter codeFormatter = FContainer.ResolveDbLanguage().CreateFormatter();
				// Formatting and display happen only when the script is not executed.
				FSqlReady = codeFormatter.FormatText(FSqlReady);
				if (showScript)
					DisplaySqlText(GenerateScriptHeader(FConnectionSupport, ScriptHeaderExtensions.AddEofs | ScriptHeaderExtensions.AddScriptExtension) + Environment.NewLine + FSqlReady);
			}
		}

		protected virtual void ProcessScript(string script, Action<string> executionDelegate)
		{
			executionDelegate.Invoke(script);
		}

		private void DoRenameAndRefactor_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The SQL executor is cancelled as well when the worker was cancelled while it still
			// ran.
			if (e.Cancelled && !FSqlExecutor.IsDone)
				FSqlExecutor.Cancel();
			if (fPreviewForm != null)
			{
				fPreviewForm.Phase = FFirstError == null ? RefactorPhase.Completed : RefactorPhase.Failed;
				fPreviewForm.Close();
			}
			// Success is judged by FFirstError, not by e.Error.
			if (FFirstError == null)
			{
				IDbObjectManager objectManager = FConnectionSupport.DbObjectManager;
				foreach (IDbObjectRefactorEntry item in Entries)
				{
					IDbObject objectToChange = item.MainItem.RenamingOriginalObject;
					string fullNameToChange = objectToChange.FullName;
					// Quotes are cleared from the entered text before it becomes the in-memory
					// name. The full name was captured first because RenameObject needs both
					// names.
					objectToChange.Name = ServiceManager.GetContainer(objectToChange.ConnectionSupport.Provider).Resolve<ISchemaObjectNameConverter>()
						.ClearQuotes(item.MainItem.RenameWithNotValidatedText);
					try
					{
						objectToChange.CheckObjectValid();
						objectManager.RenameObject(objectToChange, objectToChange.FullName, fullNameToChange);
						objectManager.ModifyObject(objectToChange, true);
						IDbObject owner = objectToChange.OwnerObject;
						if (owner != null)
							owner.ConnectionSupport.DbObjectManager.ModifyObject(owner);
					}
					catch (NotExistedException)
					{
						// An object that no longer exists is skipped so the remaining entries are
						// still renamed.
						;
					}
				}
			}
			else
			{
				// Shows the SQL last given to the executor, the text that AddError positions refer
				// to.
				DisplaySqlText(GenerateScriptHeader(FConnectionSupport, ScriptHeaderExtensions.AddScriptExtension | ScriptHeaderExtensions.AddEofs) + Environment.NewLine + FSqlExecutor.Sql);
				// Only SystemException errors are reported here. Script errors are already in the
				// error list.
				if (e.Error != null && e.Error is SystemException)
					ServiceManager.HandleException(this, e.Error);
			}
			Devart.DbForge.ObjectExtensions.TryDispose(FSqlExecutor);
			FSqlExecutor = null;
		}

		public IError AddError(ErrorCategory category, string description, string moniker, object value)
		{
			// The executor's line is one of the script, which the document shows after its header (DisplaySqlText).
			int header = (GenerateScriptHeader(FConnectionSupport, ScriptHeaderExtensions.AddScriptExtension | ScriptHeaderExtensions.AddEofs) + Environment.NewLine).Count(c => c == '\n');
			IError error = new Error((IErrorProvider)Document, category, description, Document.Moniker, ((TextSpan)value).Shift(header, 0));
			ServiceManager.ErrorList.Add(error);
			if (FFirstError == null)
				FFirstError = error;
			return error;
		}

		public bool CanNavigate(IError error)
		{
			// Checks the field so that asking never creates the document.
			return FDocument != null;
		}

		public void NavigateToError(IError error)
		{
			Document.NavigateToError(error);
		}

		public void OnRemoveError(IError error) { }
		#endregion
		/// Get collection item name. Gets Name property value for IDbObject objects. For other objects use ToString().
		///Collection item
		///String
		/// By default only distinguish name (which is Name property of IDbColumn) is required. <br />If distinguish name of your collection is different from Name property then override this method.
		protected virtual string GetCollectionItemName(object item)
		{
			IDbObject dbObj = item as IDbObject;
			// Non-IDbObject items must be strings, or the cast throws.
			return dbObj != null ? dbObj.Name : (string)item;
		}

		protected List<string> GetCollectionItemNames(IList collection)
		{
			return collection == null || collection.Count == 0
				? new List<string>()
				: (collection.Cast<object>().Select(a => GetCollectionItemName(a)).ToList());
		}


		/// Gets default name by item type.
		///collection item object
		/// <description>String, that containes default name</description>
		/// By default returns first letters of collection item type. Tables, columns, constraints etc. are supported.
		public virtual string GetDefaultName(object item)
		{
			if (item is IDbObject)
			{
				IDbObject dbObject = (IDbObject)item;
				// A unique index is named "UK" before the dictionary is consulted. A primary
				// unique key goes through the "Primary" entry, giving "PK".
				if (dbObject.ObjectType == "Index" && ((IDbIndex)dbObject).Unique)
					return "UK";
				DbUniqueKey dbUniqueKey = dbObject as DbUniqueKey;
				if (dbUniqueKey != null && dbUniqueKey.IsPrimary)
					return GetDefaultName("Primary");
				return DefaultObjectNamesByType[dbObject.ObjectType];
			}
			string itemAsString = item as string;
			if (itemAsString != null && DefaultObjectNamesByType.ContainsKey(itemAsString))
				return DefaultObjectNamesByType[itemAsString];
			return string.Empty;
		}

		/// Returns unique default name for the provided object
		///Database object
		///Known name list
		///Index type. Create part of name with using indexer or not
		/// Using GenerateName method gets default name, adding parts of object name from GetPrefixes and GetSuffixes procedures,
		/// validate it and appends indexer if required.
		public string GenerateName(IDbObject dbObject, IList collection = null, AppendIndexerOptions options = AppendIndexerOptions.AppendForNextEqual)
		{
			Guard.ArgumentNotNull(dbObject, "dbObject");
			// Parts are joined with "_": prefixes, default name, suffixes. For example, a new
			// index on Orders over the single column Id gives "IDX_Orders_Id", then
			// "IDX_Orders_Id2" if that exists, with AppendForNextEqual.
			return ValidateAndAppendIndexerToName(GetDefaultName(dbObject),
				CreateNamesCollection(dbObject, collection), options, GetDefaultNameConvertorOptions(), GetPrefixes(dbObject), GetSuffixes(dbObject));
		}

		public string GenerateName(object targetObject, IList collection = null, AppendIndexerOptions options = AppendIndexerOptions.AppendForNextEqual)
		{
			Guard.ArgumentNotNull(targetObject, "targetObject");
			return ValidateAndAppendIndexerToName(GetDefaultName(targetObject),
				CreateNamesCollection(targetObject, collection), options, GetDefaultNameConvertorOptions(), GetPrefixes(targetObject), GetSuffixes(targetObject));
		}

		protected virtual ValidateOptions? GetDefaultNameConvertorOptions()
		{
			// Null means generated names are not validated by the name converter.
			return null;
		}

		/// Appends numeric indexer to the specified name to make it unique in the particular collection/name list. Also validates the name.
		/// Source string name with suffixes and prefixes
		/// Existing names list or collection
		/// Name indexer type
		/// Identifier validation options
		/// String
		/// This method is used from GenerateName methods to create default names of database objects.
		/// Usually there is no reason to use more low-level method GetDefaultName.
		private string ValidateAndAppendIndexerToName(string sourceName, IList collection, AppendIndexerOptions options, ValidateOptions? validateOptions, string[] prefixes, string[] suffixes)
		{
			List<string> result = new List<string>();
			if (prefixes != null && prefixes.Length != 0)
				result.AddRange(prefixes);
			// An empty default name is left out, so no doubled separator appears.
			if (!string.IsNullOrEmpty(sourceName))
				result.Add(sourceName);
			if (suffixes != null && suffixes.Length != 0)
				result.AddRange(suffixes);
			List<string> existingItemsNames = GetCollectionItemNames(collection);

			string objectName = String.Join(NamePartsSeparator, result.ToArray());

			string strNumericIndexer = CreateNameIndexer(objectName, existingItemsNames, options);
			// The name is trimmed so that name plus indexer fits GeneratedNameMaxLength; the
			// indexer itself is never trimmed.
			objectName = AddIndexerToObjName(objectName, strNumericIndexer) + strNumericIndexer;

			// validate object name
			if (validateOptions != null)
				objectName = NameConverter.Validate(objectName, validateOptions.Value);

			return objectName;
		}

		private string CreateNameIndexer(string itemName, IEnumerable<string> itemsNames, AppendIndexerOptions appendOptions)
		{
			if (appendOptions == AppendIndexerOptions.NoAppend)
				return string.Empty;

			// AppendForFirstEqual starts at "1", so even a first name gets it. AppendForNextEqual
			// starts with no number, and the first clash gives 2. For example, with "IDX" and
			// "IDX2" taken, the result is "IDX3".
			int? iFirstEntryNumber = appendOptions == AppendIndexerOptions.AppendForFirstEqual ? (int?)1 : null;
			string strNumericIndexer = iFirstEntryNumber.HasValue ? Convert.ToString(iFirstEntryNumber.Value) : string.Empty;

			if (itemsNames == null || itemsNames.Count() == 0)
				return strNumericIndexer;

			bool existsInCollection;
			do
			{
				string itemNameWithIndexer = AddIndexerToObjName(itemName, strNumericIndexer) + strNumericIndexer;
				// Candidates are compared after trimming, case-insensitively.
				existsInCollection = itemsNames.Any(item => string.Equals(item, itemNameWithIndexer, StringComparison.InvariantCultureIgnoreCase));
				if (existsInCollection)
				{
					iFirstEntryNumber = iFirstEntryNumber.HasValue ? iFirstEntryNumber.Value + 1 : 2;
					strNumericIndexer = Convert.ToString(iFirstEntryNumber);
				}
			} while (existsInCollection);

			return strNumericIndexer;
		}

		private IList CreateNamesCollection(object objectToCheck, IList collection)
		{
			List<object> itemNames = new List<object>();
			if (collection == null || collection.Count == 0)
				return itemNames;
			// The first item decides the kind of list. A string list excludes the object's own
			// name case-insensitively, and every item must then be a string. Otherwise the object
			// itself is excluded by reference. Either way its current name does not force an
			// indexer.
			if (collection[0] is string)
			{
				string itemToExclude = GetCollectionItemName(objectToCheck);
				itemNames.AddRange(
					from string existingItem in collection
					where !string.Equals(existingItem, itemToExclude, StringComparison.InvariantCultureIgnoreCase)
					select existingItem);
			}
			else
				foreach (object item in collection)
					if (objectToCheck != item)
						itemNames.Add(item);
			return itemNames;
		}

		private string AddIndexerToObjName(string objName, string indexer)
		{
			// For example, a 29-character name with indexer "12" exceeds 30 by 1, so one character
			// is removed before "12" is appended.
			int extraSymbols = (objName.Length + indexer.Length - GeneratedNameMaxLength);
			if (extraSymbols <= 0)
				return objName;
			return objName.Remove(objName.Length - extraSymbols);
		}

		public bool IsNameAutoGenerated(object objectToCheck)
		{
			string strName = GetCollectionItemName(objectToCheck);
			// Built without indexer and without validation, but trimmed to the same length limit.
			// A name counts as generated when it equals this case-insensitively or continues with
			// an integer. For example, "idx_orders_id3" counts; "IDX_Orders_Id_old" does not.
			string defaultName = ValidateAndAppendIndexerToName(GetDefaultName(objectToCheck), null, AppendIndexerOptions.NoAppend, null, GetPrefixes(objectToCheck), GetSuffixes(objectToCheck));
			if (!strName.StartsWith(defaultName, StringComparison.InvariantCultureIgnoreCase))
				return false;
			int tmp;
			return defaultName.Length == strName.Length || int.TryParse(strName.Substring(defaultName.Length), out tmp);
		}

		public virtual bool AllowAutogenerateName(object objectToCheck)
		{
			Guard.ArgumentNotNull(objectToCheck, "objectToCheck");
			IDbObject dbObj = objectToCheck as IDbObject;
			// True only while the object is not created in the database. Types other than
			// IDbObject throw.
			if (dbObj != null)
				return dbObj.IsNotCreated;
			throw new ArgumentException(String.Format("Unable to check name generation for '{0}'", objectToCheck.GetType()));
		}

		/// Gets array of strings which should be placed before default object name (can be use with sorrounding symbols).
		///Object which will be use for name generation.
		///Array of pre-prefix strings. Each element of array will be concatenated as usual prefix, e.g. usins '_' separator.
		/// By default pre-prefix is empty array.
		protected virtual string[] GetPrefixes(object value)
		{
			return new string[] { };
		}

		/// Gets array of strings which should be placed after default object name (can be use with sorrounding symbols).
		///Object which will be use for name generation.
		///Array of post-suffix strings. Each element of array will be concatenated as usual suffix, e.g. usins '_' separator.
		/// By default post-sufix is empty array.<br />
		/// If database object is nested into some object (e.g. is index of a table) then it place at the end of generated name the name of the object which contatin it (e.g. table name for table index) by default
		/// to prevent conflicts with homonym in another table.
		protected virtual string[] GetSuffixes(object value)
		{
			IDbObject dbObj = value as IDbObject;
			if (dbObj != null)
			{
				List<string> result = new List<string>();
				// Falls back to Owner when there is no owner object.
				string ownerName = dbObj.OwnerObject == null ? dbObj.Owner : dbObj.OwnerObject.Name;
				IDbIndex dbInd = dbObj as IDbIndex;
				if (dbInd != null)
				{
					result.Add(ownerName);
					if (dbInd.Columns.Count == 1)
						result.Add(dbInd.Columns[0].Name);
					return result.ToArray();
				}
				IDbConstraint dbConstraint = dbObj as IDbConstraint;
				if (dbConstraint != null)
				{
					result.Add(ownerName);
					// A single column is added to the suffix except for check constraints. For
					// example, a one-column foreign key CustomerId on Orders gives
					// "FK_Orders_CustomerId".
					if (dbConstraint.Columns.Count == 1 && dbConstraint.Type != "CheckConstraint")
						result.Add(dbConstraint.Columns[0].Name);
					return result.ToArray();
				}
			}
			return new string[] { };
		}
	}
}
