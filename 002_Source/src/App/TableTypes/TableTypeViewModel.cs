/*
 * Lets a table type be switched between normal and memory-optimized by mapping the table's
 * IsMemoryOptimized flag to display labels. Setting Type writes the flag and publishes
 * SqlTableEvent. GetAvailableTypes offers the memory-optimized label only when the server reports
 * support for it.
 */
namespace App.TableTypes
{
    using System;
    using System.Collections.Generic;
    using Devart.DbForge.DbObjects;
    using Devart.DbForge.DbObjects.SqlServer;
    using Devart.DbForge.SqlServer;
    using Devart.Shell;
    using Devart.Shell.Common;
    using Devart.Shell.Interfaces;
    using App.TableEvents;

    internal class TableTypeViewModel : DbObjectViewModel
    {
        public string Type
        {
            get
            {
                if (!Table.IsMemoryOptimized)
                {
                    return SqlObjectEditorsSR.SqlTableTypeViewModelNormal;
                }

                return SqlObjectEditorsSR.SqlTableTypeViewModelMemoryOptimized;
            }

            set
            {
                if (Type == value)
                {
                    return;
                }

                // Any label other than the memory-optimized one clears the flag.
                Table.IsMemoryOptimized = value == SqlObjectEditorsSR.SqlTableTypeViewModelMemoryOptimized;

                ServiceManager.Events.GetEvent<SqlTableEvent>().Publish(Table);

                OnPropertyChanged("Type");
            }
        }

        public bool Enabled
        {
            get
            {
                // The type can be changed only while the object has not yet been created.
                return base.DbObject.IsNotCreated;
            }
        }

        private SqlTable Table
        {
            get
            {
                // The cast throws InvalidCastException if DbObject is not a SqlTable.
                return (SqlTable)base.DbObject;
            }
        }

        public List<string> GetAvailableTypes()
        {
            List<string> types = new List<string>();

            types.Add(SqlObjectEditorsSR.SqlTableTypeViewModelNormal);

            // A server that does not report SupportsMemoryOptimizedData gets a one-item list
            // holding only the normal label.
            if (((IPropertyProvider)base.DbObject.ServerInformation).IsPropertySupported("SupportsMemoryOptimizedData"))
            {
                types.Add(SqlObjectEditorsSR.SqlTableTypeViewModelMemoryOptimized);
            }

            return types;
        }
    }
}
