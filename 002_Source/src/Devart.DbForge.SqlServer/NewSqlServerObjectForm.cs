/*
 * Lets the user choose a SQL Server object type and a target database, then builds a new, empty
 * object of that type and opens it in its editor. InitObjectTypes fills the list of type keys, and
 * some keys depend on what the connected server supports. GetSql and GetSqlUnique return metadata
 * queries for object names. CanCreateNewObject checks the selected database before CreateNewObject
 * builds the object from the entered name. The same type-key strings are the cases matched in
 * GetSqlUnique and GetCategory, and all members read the shared connectionSupport.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;

using Devart.Data.SqlServer;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.Data;
using Devart.DbForge.DbObjects;
using Devart.DbForge;
using Devart.Shell;

namespace Devart.DbForge.SqlServer {
    /// <summary>
    /// The form that creates a new SQL Server object.
    /// </summary>
    public class NewSqlServerObjectForm : NewObjectForm, Devart.Shell.IDialog
    {
        /// <summary>
        /// Kept from the constructor and used in CreateNewObject to resolve the name converter that
        /// splits the entered name.
        /// </summary>
        private Devart.Shell.IIocContainer container;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewSqlServerObjectForm"/> class.
        /// </summary>
        /// <param name="container">The IIoC container.</param>
        /// <param name="connectionSupport">The connection support.</param>
        public NewSqlServerObjectForm(Devart.Shell.IIocContainer container, IDataConnectionSupport connectionSupport)
            : base(connectionSupport, string.Empty, null) {
            this.container = container;
            InitializeComponent();
        }

        /// <summary>
        /// inits the object types.
        /// </summary>
        protected override void InitObjectTypes() {
            // A new dictionary is built on each call and every value is null, so only the keys
            // matter. Adding a key twice would throw, so each type is added at most once.
            objectTypes = new Dictionary<string, string>();
            objectTypes.Add("Table", null);
            objectTypes.Add("View", null);
            // Synonym is offered only when the server information reports support for it.
            if (connectionSupport.ServerInformation.IsPropertySupported("Synonym")) {
                objectTypes.Add("Synonym", null);
            }
            objectTypes.Add("Procedure", null);

            objectTypes.Add("TableValuedFunction", null);
            objectTypes.Add("ScalarFunction", null);
            // The && short-circuit reads IsSqlAzure only when that property is supported. If the
            // property is unsupported, AggregateFunction is left out.
            if (connectionSupport.ServerInformation.IsPropertySupported("IsSqlAzure") && (bool)connectionSupport.ServerInformation.GetProperty("IsSqlAzure")==false)
            {
                objectTypes.Add("AggregateFunction", null);
            }

            if (connectionSupport.ServerInformation.IsPropertySupported("Sequence")) {
                objectTypes.Add("Sequence", null);
            }

            objectTypes.Add("DdlTrigger", null);
        }

        /// <summary>
        /// Inits the root node.
        /// </summary>
        /// <param name="root">The root.</param>
        protected override void InitRootNode(Node root) {
            // The location tree's root is labelled with the DataSource part parsed from the
            // connection string.
            var builder = new SqlConnectionStringBuilder(connectionSupport.ConnectionString);

            root.Text = builder.DataSource;
        }

        /// <summary>
        /// Gets the SQL to get names of the objects of the specified type.
        /// </summary>
        /// <param name="objectType">the object type.</param>
        /// <param name="databaseName">the database name.</param>
        /// <param name="prefix">the prefix.</param>
        /// <returns>The string.</returns>
        protected override string GetSql(string objectType, string databaseName, string prefix)
        {
            var namesConverter = ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<ISchemaObjectNameConverter>();
            var defaultSchema = (string) connectionSupport.ServerInformation.GetProperty("DefaultSchema");
            // The query comes from SqlMetadataSql, which receives the default schema and the name
            // prefix typed so far.
            return SqlMetadataSql.GetSqlForDefNames(connectionSupport.ServerInformation, connectionSupport.SchemaType, objectType, defaultSchema, databaseName, prefix);
        }

        /// <summary>
        /// Gets the SQL query string
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="objectName">Name of the db object.</param>
        /// <returns>SQL query string</returns>
        protected override string GetSqlUnique(string objectType, string databaseName, string objectName)
        {
            var namesConverter = ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<ISchemaObjectNameConverter>();
            var defaultSchema = (string)connectionSupport.ServerInformation.GetProperty("DefaultSchema");
            // The default schema goes through DoubleStringQuote, is wrapped in single quotes, and
            // then goes through MakeUnicodeString, so it can be placed into the query as a string
            // literal.
            string defSchema = namesConverter.MakeUnicodeString("'" + namesConverter.DoubleStringQuote(defaultSchema) + "'");
            string schema;
            // The entered name is split into a bare object name, which is returned, and a schema,
            // which comes back through the out parameter. Both are then placed into the query
            // templates.
            string name = Devart.DbForge.DbObjects.DbObject.AnalyzeCriteria(new object[] { objectName }, out schema, namesConverter);
            // This system-objects filter is built once for OwnerType.Table and reused by every
            // case that takes one.
            string sysCondition = SqlMetadataSql.GetSystemObjectsCondition(OwnerType.Table, connectionSupport.ServerInformation);
            string sql;
            // Each query template expects its format arguments in its own order, so each case
            // passes them differently. Procedures take no system filter, and functions take it
            // last. Sequences take name and schema before the default-schema arguments. DdlTrigger
            // passes only name and schema after the first two placeholders.
            switch (objectType)
            {
                case "Table":
                    sql = SqlMetadataSql.GetTablesSqlText(connectionSupport.ServerInformation, connectionSupport.SchemaType, databaseName, MetaDataQueryType.Names);
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, sql, string.Empty, "''", "Y", defSchema, sysCondition, name, schema);
                case "View":
                    sql = SqlMetadataSql.GetViewsSqlText(connectionSupport.ServerInformation, connectionSupport.SchemaType, databaseName, MetaDataQueryType.Names);
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, sql, string.Empty, "''", "Y", defSchema, sysCondition, name, schema);
                case "Synonym":
                    sql = SqlMetadataSql.GetSynonymSqlText(connectionSupport.ServerInformation, connectionSupport.SchemaType, databaseName);
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, sql, string.Empty, "''", "Y", defSchema, sysCondition, name, schema);
                case "Procedure":
                    sql = SqlMetadataSql.GetProceduresSqlText(connectionSupport.ServerInformation, connectionSupport.SchemaType, databaseName);
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, sql, string.Empty, "''", "Y", defSchema, name, schema);
                case "TableValuedFunction":
                case "ScalarFunction":
                case "AggregateFunction":
                    sql = SqlMetadataSql.GetFunctionsSqlText(connectionSupport.ServerInformation, connectionSupport.SchemaType, databaseName, MetaDataQueryType.Names);
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, sql, string.Empty, "''", "Y", defSchema, name, schema, sysCondition);
                case "Sequence":
                    sql = SqlMetadataSql.GetSequenceSqlText(connectionSupport.ServerInformation, connectionSupport.SchemaType, databaseName);
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, sql, string.Empty, "''", name, schema, "Y", defSchema, sysCondition);
                case "DdlTrigger":
                    sql = SqlMetadataSql.GetDdlTriggerSqlText(connectionSupport.ServerInformation, connectionSupport.SchemaType, databaseName, MetaDataQueryType.Names);
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, sql, string.Empty, "''", name, schema);
                default:
                    break;
            }
            // Any type key that no case matches yields an empty query.
            return string.Empty;
        }

        /// <summary>
        /// Determines whether it is possible to create a new target object.
        /// </summary>
        /// <returns>
        /// <c>true</c> if a new target object can be created; otherwise, <c>false</c>.
        /// </returns>
        protected override bool CanCreateNewObject()
        {
			// The text of the selected tree node is treated as the database name.
			string db = tvLocation.SelectedNode.Text;
			// If FindDatabase returns null, the database is not found. An error is shown and false
			// is returned, so no object is created.
			bool invalidDatabase = connectionSupport.FindDatabase(db, null) == null;
			if (invalidDatabase) {
				ServiceManager.Messages.ShowError(null, MsSqlSR.UnknownDatabase, db);
			}
			return !invalidDatabase;
        }

        /// <summary>
        /// Creates the new object of the selected type in the selected database and opens it in its editor document.
        /// </summary>
        protected override void CreateNewObject() {
            // The type key is the Value of the selected list item, which is the same string used
            // in the switches here.
            string objectType = ((DevExpress.XtraEditors.ImageListBoxItem)lvObjectType.SelectedItem).Value.ToString();
            // The last part of the split name becomes the object name, and the part before it, if
            // there is one, becomes the schema. For example, if Split yields [sales, Orders], the
            // name is Orders and the schema is sales. A single part takes the server's
            // DefaultSchema instead.
            string[] name = container.Resolve<ISchemaObjectNameConverter>().Split(edName.Text);
            Devart.DbForge.DbObjects.DbObject dbObject = (Devart.DbForge.DbObjects.DbObject)dbObjectFactory.CreateObject(objectType, name[name.Length - 1], null);
            dbObject.ConnectionSupport = connectionSupport;
            // The owner is the database selected in the location tree, the same node that
            // CanCreateNewObject checked.
            dbObject.Owner = tvLocation.SelectedNode.Text;
            dbObject.SchemaName = name.Length > 1 ? name[name.Length - 2] : (string)connectionSupport.ServerInformation.GetProperty("DefaultSchema");
            // Only functions need a category, which is mapped from the type key so the editor
            // knows the function kind.
            if (dbObject is SqlFunction) {
                ((SqlFunction)dbObject).Category = GetCategory(objectType);
            }
            DocumentUtils.EditObject(connectionSupport.Hierarchy, dbObject, true);
        }

        /// <summary>
        /// Maps the three function type keys to their categories. Any other key maps to Unknown.
        /// </summary>
        private static FunctionCategory GetCategory(string objectType) {
            switch (objectType) {
                case "TableValuedFunction":
                    return FunctionCategory.TableValued;
                case "ScalarFunction":
                    return FunctionCategory.Scalar;
                case "AggregateFunction":
                    return FunctionCategory.Aggregate;
                default:
                    return FunctionCategory.Unknown;
            }
        }

    	/// <summary>
    	/// Layout is suspended while the form's Name is set and then resumed without forcing a
    	/// layout pass.
    	/// </summary>
    	private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// NewSqlServerObjectForm
			// 
			this.Name = "NewSqlServerObjectForm";
			this.ResumeLayout(false);

		}

		#region IDialog Members

		/// <summary>
		/// This explicit IDialog implementation forwards to the form's own ShowDialog, so callers
		/// that hold the form as IDialog get the modal result.
		/// </summary>
		System.Windows.Forms.DialogResult Shell.IDialog.ShowDialog()
		{
			return ShowDialog();
		}

		#endregion
    }
}
