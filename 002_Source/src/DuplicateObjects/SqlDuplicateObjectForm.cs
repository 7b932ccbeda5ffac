/*
 * Adapts the generic duplicate-object dialog to the SQL provider. It handles the schema combo,
 * builds the DDL through the comparison service and wraps data inserts in identity-insert
 * statements. InitializeForm shows the object's schema and resets schemaChanged. The schema list
 * loads lazily, either on the first dropdown or after a database change. ProcessInsertColumns sets
 * removeIdentity, and the pre-insert and post-insert scripts read it, so they emit statements only
 * after that scan has found an identity column.
 */
using System;
using System.Collections.Generic;
using Devart.DbForge;
using Devart.DbForge.Compare;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace DuplicateObjects
{
    internal class SqlDuplicateObjectForm : DuplicateObjectForm
    {
        public SqlDuplicateObjectForm()
        {
            Name = "SqlDuplicateObjectForm";
        }

        protected override void InitializeForm(IDbObject dbObject)
        {
            base.InitializeForm(dbObject);

            // Objects without a schema name hide both the schema label and the schema combo.
            lbSchema.Visible = cbSchema.Visible = !string.IsNullOrEmpty(dbObject.SchemaName);

            // Resetting the flag lets the first dropdown load the schema list.
            schemaChanged = false;
            cbSchema.Properties.Items.Clear();
            cbSchema.Text = dbObject.SchemaName;
        }

        protected override void SetSchemaForObject(DbObject dbObject)
        {
            // For tables, an empty schema falls back to the server's DefaultSchema property; other
            // object types keep the empty text.
            if (string.IsNullOrEmpty(cbSchema.Text) && NewObject is DbTable)
                dbObject.SchemaName = (string)this.dbObject.ConnectionSupport.ServerInformation.GetProperty("DefaultSchema");
            else
                dbObject.SchemaName = cbSchema.Text;
        }

        protected override string GetObjectDdlText()
        {
            var scriptSrv = ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<IComparisonService>();
            return scriptSrv.GetAlterScript(NewObject, null, null, true, false, true);
        }

        /// <summary>
        /// Set by ProcessInsertColumns when the table has an identity column; GetPreInsertScript
        /// and GetPostInsertScript read it.
        /// </summary>
        bool removeIdentity = false;

        protected override string GetPreInsertScript(DbObject dbObject)
        {
            if (removeIdentity)
                return string.Format("SET IDENTITY_INSERT {0} ON", dbObject.FullName) + Environment.NewLine;

            return string.Empty;
        }

        protected override string GetPostInsertScript(DbObject dbObject)
        {
            if (!removeIdentity)
                return string.Empty;
            return string.Format("SET IDENTITY_INSERT {0} OFF", dbObject.FullName);
        }

        /// <summary>
        /// The scan stops at the first identity column, and only the flag matters once that column
        /// is found. If the table has no identity, computed or timestamp column, the ref lists stay
        /// as the caller passed them. Otherwise insertColumns is rebuilt from every column that is
        /// neither computed nor timestamp, and identityColumns becomes empty. Example: for columns
        /// Id (identity), Name and Ver (timestamp), removeIdentity becomes true and insertColumns
        /// is Id, Name.
        /// </summary>
        protected override void ProcessInsertColumns(IDbTable dbTable, ref IList<IDbColumn> identityColumns, ref IList<DbObject> insertColumns, ref bool sourceFilled)
        {
            SqlTable sqlTable = (SqlTable)dbTable;
            bool foundColumns = false;
            foreach (SqlColumn column in sqlTable.Columns)
            {
                if (column.IsIdentity)
                {
                    removeIdentity = true;
                    break;
                }

                if (column.IsComputed || column.DataType.Name == "timestamp")
                    foundColumns = true;
            }

            if (!removeIdentity && !foundColumns)
                return;

            insertColumns = new List<DbObject>();
            identityColumns = new List<IDbColumn>();
            foreach (DbColumn column in dbTable.Columns)
            {
                if (!column.IsComputed && column.DataType.Name != "timestamp")
                    insertColumns.Add(column);
            }
        }

        protected override void OnDatabaseChanged()
        {
            base.OnDatabaseChanged();
            // After a database switch, the schema list reloads with "dbo" preselected.
            FillSchemasList(cbDatabase.Text, "dbo");
        }

        protected override void OnSchemaQueryPopUp()
        {
            // Once a fill has run, later dropdowns skip the reload.
            if (schemaChanged)
                return;

            FillSchemasList(dbObject.Database.Name, dbObject.SchemaName);
        }

        bool schemaChanged = false;

        /// <summary>
        /// Resolves a metadata provider through the comparison service's container and passes the
        /// database name as its SchemaName. The cast throws if the provider lacks
        /// ISchemaMetadataProvider. The finally block balances BeginUpdate on every path, including
        /// the null return and exceptions. It also leaves schemaChanged true, so a failed fill is
        /// not retried on dropdown.
        /// </summary>
        private void FillSchemasList(string db, string schema)
        {
            this.schemaChanged = false;
            try
            {
                IDatabaseMetadataProvider schemaInfo = Devart.Shell.ServiceManager.GetContainer(
                    Constants.SqlProviderId).Resolve<IComparisonService>().Container.Resolve<IDatabaseMetadataProvider>();
                schemaInfo.ConnectionSupport = this.dbObject.ConnectionSupport;
                schemaInfo.SchemaName = db;

                ISchemaMetadataProvider sInfo = (ISchemaMetadataProvider)schemaInfo;
                cbSchema.Properties.Items.BeginUpdate();
                cbSchema.Properties.Items.Clear();
                IDictionary<string, string> schemas = sInfo.GetSchemas(true);
                // A null result leaves the combo empty and keeps its current text.
                if (schemas == null)
                    return;
                foreach (string schemaName in schemas.Keys)
                    cbSchema.Properties.Items.Add(schemaName);
                cbSchema.Text = schema;
            }
            finally
            {
                cbSchema.Properties.Items.EndUpdate();
                this.schemaChanged = true;
            }
        }
    }
}
