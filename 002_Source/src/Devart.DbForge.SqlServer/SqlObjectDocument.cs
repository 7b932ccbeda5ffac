using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Devart.DbForge;
using Devart.Shell;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;

namespace Devart.DbForge.SqlServer {

	public class SqlObjectDocument : DbObjectDocument {

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlObjectDocument"/> class.
		/// </summary>
		/// <param name="container">The document's container.</param>
		/// <param name="hierarchy">The parent hierarchy.</param>
		/// <param name="item">The opened item.</param>
		/// <param name="initialView">A name of the initial view.</param>
		public SqlObjectDocument(IIocContainer container, IHierarchy hierarchy, INode item, string initialView)
			: base(container, hierarchy, item, initialView) {
		}
		
		/// <summary>
		/// Gets a value indicating whether the document can be parsed
		/// to the Database Object Model at runtime.
		/// </summary>
		/// <value>
		/// <c>true</c> if the document can be parsed to the DB Object Model at runtime;
		/// otherwise, <c>false</c>.
		/// </value>
		protected override bool CanParseDbObjectCode {
			get {
				// Tables and views can be parsed at runtime only while the ScriptEditing feature
				// is available. Otherwise the base rule decides.
				return (ServiceManager.Features.IsAvailable("ScriptEditing")
					&& (DbObject.ObjectType == "Table" || DbObject.ObjectType == "View"))
					|| base.CanParseDbObjectCode;
			}
		}

		/// <summary>
		/// Gets the UI-context of the document view which is initially shown.
		/// </summary>
		/// <value>The UI-context of the document view which is initially shown.</value>
		protected override string TextViewDefaultUIContext {
			get { return "TextEditor"; }
		}

		/// <summary>
		/// Returns a value indicating whether the document can be parsed
		/// to the Database Object Model with DbObject.Create() method.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance can parse stand alone code; otherwise, <c>false</c>.
		/// </value>
		protected override bool CanParseStandAloneCode {
			get {
				// These type kinds are never parsed as stand-alone code, whatever the base allows.
				return DbObject.ObjectType != "UserDataType"
					&& DbObject.ObjectType != "ClrType"
					&& DbObject.ObjectType != "UserTableType"
					&& base.CanParseStandAloneCode;
			}
		}

		/// <summary>
		/// Gets a value that indicates whether the object can be debugged.
		/// </summary>
		public override bool Debuggable {
			get {
				var debuggable = base.Debuggable;
				// This can only narrow the base result. Functions and procedures then decide for
				// themselves.
				if (debuggable) {
					var function = DbObject as SqlFunction;
					if (function != null) {
						debuggable = function.CanDebug();
					} else {
						var procedure = DbObject as SqlProcedure;
						if (procedure != null) {
							debuggable = procedure.CanDebug();
						}
					}
				}
				return debuggable;
			}
		}

		/// <summary>
		/// Gets a value that indicates whether Debug Command can be executed.
		/// </summary>
		public override bool CanLaunchDebug {
			get {
				bool result = base.CanLaunchDebug;
				// Only functions add their own restriction; every other object keeps the base
				// result.
				if (result) {
					SqlFunction function = DbObject as SqlFunction;
					if (function != null) {
						result = function.CanLaunchDebug();
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Gets a caption for the text view used in this document.
		/// </summary>
		/// <value>A caption for the text view used in this Document.</value>
		protected override string TextViewCaption {
			get { return MsSqlSR.TSql; }
		}
		
		/// <summary>
		/// Gets the model from the repository that represents the specified DB object. 
		/// </summary>
		/// <param name="databaseModel">The root model (database model).</param>
		/// <param name="dbObject">The target DB object.</param>
		/// <returns>The model that represents the DB object.</returns>
		public static IDbObjectModel GetModelFromRepository(IDbObjectModel databaseModel, IDbObject dbObject) {
			DbObjectType objType = SqlDbObjectUtils.Convert(dbObject);

			// Schema-scoped objects can live in any schema, so every schema is searched. A match
			// in two or more schemas counts as ambiguous and yields null rather than a guess. Only
			// the first model from the single matching schema is returned.
			if (SqlDbObjectUtils.IsSchemaObject(dbObject.ObjectType)) {
				IList<IDbObjectModel> schemaModels = databaseModel.Members.GetMembersOfType(DbObjectType.Schema);
				IList<IDbObjectModel> found = null;
				foreach (IDbObjectModel schema in schemaModels) {
					IList<IDbObjectModel> models = schema.Members.GetMembersByMask(objType);
					if (models.Count > 0) {
						if (found == null)
							found = models;
						else {
							// More than one object with the same name
							return null;
						}
					}
				}
				if (found != null) return found[0];
				else return null;
			}

			// Objects outside schemas are looked up directly under the database model, and the
			// first match wins.
			IList<IDbObjectModel> targetModel = databaseModel.Members.GetMembersOfType(objType);
			if (targetModel != null && targetModel.Count > 0) return targetModel[0];
			else return null;
		}

		/// <summary>
		/// Returns a value indicating whether the Execute command can be executed.
		/// </summary>
		public override bool CanExecute() {
			SqlFunction func = DbObject as SqlFunction;
			// && binds tighter than ||. Non-functions follow only the base rule, while functions
			// must also be T-SQL and scalar.
			return base.CanExecute() && (func == null || func.IsTSqlFunction() && func.IsScalar());
		}

		/// <summary>
		/// Invokes on code document loading into a Visual Editor.
		/// </summary>
		/// <param name="dbObject">Input DB Object</param>
		protected override void OnVisualEditorInitializing(IDbObject dbObject) {
			base.OnVisualEditorInitializing(dbObject);
			// The cast is reached only after the type check, because && short-circuits. FileTables
			// are rejected before the editor is prepared.
			if (dbObject.ObjectType == "Table" && ((SqlTable)dbObject).Type == TableType.FileTable)
				throw new MessageException(MsSqlSR.FiletableEditorIsNotSupported);
			PrepareObjectForEditor(DbObject);
		}

		/// <summary>
		/// Gets the DB Object model from the Database Object Repository.
		/// </summary>
		/// <returns>The DB Object model from the Database Object Repository</returns>
		protected override IDbObjectModel GetModelFromRepository() {
			IList<IDbObjectModel> root = Repository.GetRootObjects(DbObjectType.Database);
			// Without a database root model there is nothing to search.
			if (root == null || root.Count == 0)
				return null;
			return GetModelFromRepository(root[0], DbObject);
		}

		/// <summary>
		/// Gets the location of the DB object's DDL script in the document text.
		/// </summary>
		/// <param name="dbObject">The DB object.</param>
		/// <returns>
		/// The <see cref="Devart.Shell.TextSpan"/> that represents the location of the DB object's DDL script in the document text.
		/// </returns>
		protected override TextSpan GetDbObjectLocation(IDbObject dbObject) {
			TextSpan location = new TextSpan();
			var dbObjectModel = GetModelFromRepository(dbObject);
			if (dbObjectModel != null) {
				// If no model is found, the default empty span is returned.
				location = ((IScriptLocation)dbObjectModel.Location).Span;
			}
			return location;
		}

		/// <summary>
		/// Determines whether the document can format the object's script text.
		/// </summary>
		/// <param name="dbObject">The DB object.</param>
		/// <returns>
		/// <c>true</c> if document can format the object's script text; otherwise, <c>false</c>.
		/// </returns>
		protected override bool CanFormatObjectText(IDbObject dbObject) {
			// Triggers and views keep their script text as written.
			return base.CanFormatObjectText(dbObject) && !(dbObject is DbTrigger) && !(dbObject is IDbView);
		}

		/// <summary>
		/// Called when DBObject is reloaded.
		/// </summary>
		protected override void OnReload() {
			// A detached copy is kept so that IsNeedReload can compare the current object against
			// the state at the last reload.
			cachedDbObject = DbObject.CloneTo(null);
		}

		/// <summary>
		/// Gets a value indicating whether a document needs to be reloaded.
		/// </summary>
		/// <returns>
		/// <c>true</c> if a document needs to be reloaded; otherwise, <c>false</c>.
		/// </returns>
		protected override bool IsNeedReload() {
			// A database object always defers to the base check. Any other object reloads only
			// when it differs from the snapshot taken in OnReload.
			return (DbObject.ObjectType == "Database" || !DbObject.Equals(cachedDbObject)) && base.IsNeedReload();
		}

		/// <summary>
		/// Compiles the document's code.
		/// </summary>
		/// <param name="debug">A value indicating whether debugging should be used.</param>
		/// <param name="showMessage">A value indicating whether a message about compilation result should be displayed.</param>
		/// <param name="wasModified">A value indicating whether a document was modified and need to be saved.</param>
		protected override void Compile(bool debug, bool showMessage, bool wasModified) {
		}

		/// <summary>
		/// Registers handlers for the compiling of the document's code.
		/// </summary>
		protected override void RegisterCompileHandlers() {
		}

		/// <summary>
		/// Tunes options for minimal synchronization.
		/// </summary>
		/// <param name="options">The options.</param>
		protected override void TuneMinimalSynchronizationOptions(IOptionGroup options) {
			base.TuneMinimalSynchronizationOptions(options);
			SqlTrigger trigger = DbObject as SqlTrigger;
			if (trigger != null && !string.IsNullOrEmpty(trigger.TableName)) {
				var schemaName = container.Resolve<ISchemaObjectNameConverter>().Build(SchemaObjectNameFormat.Full,
					ValidateOptions.TrimNames | ValidateOptions.CheckQuotedIdentifier, trigger.TableOwner, trigger.SchemaName, trigger.TableName);
				// The trigger's parent table is loaded by its full name to learn whether it is
				// memory-optimized.
				var isMemoryOptimized = ConnectionSupport.CreateObjectByType(schemaName, true, false, false, null, "Table") as SqlTable;
				// Triggers on memory-optimized tables are not synchronized in a single
				// transaction.
				options.SetValue("ExecuteAsSingleTransaction", !isMemoryOptimized.IsMemoryOptimized);
			}
			// CREATE OR ALTER is turned off for minimal synchronization, and
			// TuneSynchronizationOptions does the same for full synchronization.
			options.SetValue("UseCreateOrAlter", false);
		}

		/// <summary>
		/// Tunes options before synchronization.
		/// </summary>
		/// <param name="options">The options.</param>
		protected override void TuneSynchronizationOptions(IOptionGroup options) {
			base.TuneSynchronizationOptions(options);
			options.SetValue("UseCreateOrAlter", false);
		}

		/// <summary>
		/// Prepares the object to be loaded into the visual editor.
		/// </summary>
		/// <param name="dbObject">The DB object.</param>
		protected override void PrepareObjectForEditor(IDbObject dbObject) {
			if (dbObject.ObjectType == "View") {
				SqlView view = (SqlView)dbObject;
				if (view.DefinitionText != null) {
					// The SQL is read before DefinitionText is cleared and then written back.
					// Reversing the order would lose the text the editor needs.
					string viewText = view.Sql;
					view.DefinitionText = null;
					view.Sql = viewText;
				}
			}
		}

		private IDbObjectModel GetModelFromRepository(IDbObject dbObject) {
			if (Repository == null)
				return null;
			IList<IDbObjectModel> root = Repository.GetRootObjects(DbObjectType.Database);
			if (root == null || root.Count == 0)
				return null;
			// Schema and object names are compared case-insensitively.
			var schema = root[0].Members.GetMembersOfType(DbObjectType.Schema).FirstOrDefault(x => string.Compare(x.Name, dbObject.SchemaName, true) == 0);
			if (schema == null)
				return null;
			// A child object is found under its owner's model inside the schema. A top-level
			// object is its own owner and returns at the first level.
			var schemaObject = dbObject.OwnerObject == null ? dbObject : dbObject.OwnerObject;
			var ownerModel = schema.Members.GetMembersOfType(DbObjectType.FromString(schemaObject.ObjectType)).FirstOrDefault(model => string.Compare(model.Name, schemaObject.Name, true) == 0);
			if (ownerModel == null || schemaObject == dbObject)
				return ownerModel;
			return ownerModel.Members.GetMembersOfType(DbObjectType.FromString(dbObject.ObjectType)).FirstOrDefault(model => string.Compare(model.Name, dbObject.Name, true) == 0);
		}

		private IDbObject cachedDbObject;
	}
}
