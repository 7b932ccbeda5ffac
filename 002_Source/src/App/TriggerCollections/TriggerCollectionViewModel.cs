/*
 * Lists the triggers of a table or view and refreshes that list when one of its triggers is saved
 * in a document, or when the connection's object manager reports a DML trigger of the same table
 * added or removed. On a DbObject change it moves its manager subscriptions to the new connection
 * and reloads the table through CreateObjectByType. Only then does it call the base handler, so
 * TargetCollection already returns the new table's triggers. The constructor subscribes to
 * DocumentSaved, and DisposeInternal removes that handler and the manager handlers.
 */
namespace App.TriggerCollections
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Devart.DbForge;
    using Devart.DbForge.DbObjects;
    using Devart.DbForge.DbObjects.SqlServer;
    using Devart.Shell;
    using Devart.Shell.Common;
    using Devart.Shell.Interfaces;
    using App.TriggerItems;

    internal class TriggerCollectionViewModel : DbObjectCollectionViewModel
    {
        private IDataConnectionSupport connectionSupport;
        private IDbTable table;

        public TriggerCollectionViewModel()
        {
            ServiceManager.Documents.DocumentSaved += OnDocumentSaved;
        }

        /// <summary>
        /// Null until a table has been loaded in OnDbObjectChanged.
        /// </summary>
        protected override IDbObjectCollection TargetCollection
        {
            get
            {
                if (Table != null)
                {
                    return Table.Triggers;
                }

                return null;
            }
        }

        private IDbTable Table
        {
            get
            {
                return table;
            }

            set
            {
                table = value;
            }
        }

        private IDataConnectionSupport GetConnectionSupport()
        {
            return connectionSupport;
        }

        private void SetConnectionSupport(IDataConnectionSupport value)
        {
            // The early return prevents attaching the same handlers twice, and old handlers are
            // removed before the new connection is hooked.
            if (connectionSupport == value)
            {
                return;
            }

            if (connectionSupport != null)
            {
                connectionSupport.DbObjectManager.ObjectAdded -= OnObjectAdded;
                connectionSupport.DbObjectManager.ObjectRemoved -= OnObjectRemoved;
            }

            connectionSupport = value;

            if (connectionSupport != null)
            {
                connectionSupport.DbObjectManager.ObjectAdded += OnObjectAdded;
                connectionSupport.DbObjectManager.ObjectRemoved += OnObjectRemoved;
            }
        }

        public void AddTrigger()
        {
            SqlTable sqlTable = Table as SqlTable;
            SqlView sqlView = Table as SqlView;

            // The default name comes from the owner's existing trigger collection, with "trigger"
            // as the base.
            string name = DbObjectCollection.GetDefaultObjectName(sqlTable != null ? (IDbObjectCollection)sqlTable.Triggers : sqlView.Triggers, new string[] { "trigger" });

            SqlTrigger trigger = sqlTable != null ? sqlTable.CreateTrigger(name) : sqlView.CreateTrigger(name);

            // The new trigger goes to DocumentUtils.EditObject; the list itself is refreshed later
            // by the save or object-added handlers.
            DocumentUtils.EditObject(null, trigger, false);
        }

        /// <summary>
        /// index is a position in Items; Delete removes the trigger through the connection
        /// hierarchy.
        /// </summary>
        public void DeleteTrigger(int index)
        {
            ((TriggerItemViewModel)Items[index]).Delete();
        }

        protected override void DisposeInternal()
        {
            base.DisposeInternal();

            // Passing null unhooks ObjectAdded and ObjectRemoved from the current manager.
            SetConnectionSupport(null);

            ServiceManager.Documents.DocumentSaved -= OnDocumentSaved;
        }

        protected override IBindingList CreateItemsList()
        {
            return new BindingList<TriggerItemViewModel>();
        }

        protected override DbObjectViewModel CreateViewModelInstance(IDbObject dbObject)
        {
            return new TriggerItemViewModel();
        }

        protected override void OnDbObjectChanged()
        {
            SetConnectionSupport(DbObject.ConnectionSupport);

            if (GetConnectionSupport() != null)
            {
                // The as cast yields null when the loaded object is not an IDbTable, which makes
                // TargetCollection null.
                Table = GetConnectionSupport().CreateObjectByType(DbObject.FullName, true, false, true, null, (ICollection<string>)(new string[] { DbObject.ObjectType })) as IDbTable;
            }

            // The base handler runs last so it sees the newly loaded Table.
            base.OnDbObjectChanged();
        }

        private void OnDocumentSaved(IDocument document, string fileName)
        {
            IDbObjectDocument dbObjectDocument = document as IDbObjectDocument;

            // A refresh happens only when the saved document's object is found in this table's
            // trigger collection.
            if (dbObjectDocument != null && Table != null && Table.Triggers.IndexOf(dbObjectDocument.DbObject) != -1)
            {
                RefreshCollection();
            }
        }

        private void OnObjectRemoved(object sender, DbObjectEventArgs e)
        {
            RefreshIfTriggerOfTable(e.DbObject);
        }

        private void OnObjectAdded(object sender, DbObjectEventArgs e)
        {
            RefreshIfTriggerOfTable(e.DbObject);
        }

        private void RefreshIfTriggerOfTable(IDbObject dbObject)
        {
            // Only DML triggers can belong to the listed table; other objects are ignored.
            SqlDmlTrigger trigger = dbObject as SqlDmlTrigger;

            if (trigger == null)
            {
                return;
            }

            foreach (TriggerItemViewModel item in Items)
            {
                // A trigger matches when owner, schema and table name equal those of a listed
                // item; the first match triggers one refresh and stops the scan.
                if (item.Trigger.TableOwner == trigger.TableOwner && item.Trigger.SchemaName == trigger.SchemaName && item.Trigger.TableName == trigger.TableName)
                {
                    RefreshCollection();

                    return;
                }
            }
        }
    }
}
