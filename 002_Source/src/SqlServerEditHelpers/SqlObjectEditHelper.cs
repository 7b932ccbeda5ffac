using System;
using Devart.Shell;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using System.Data.SqlClient;
using System.Windows.Forms;
using Devart.Shell.Interfaces;
using Devart.Shell.Common;
using Devart.DbForge.SqlServer;

namespace SqlServerEditHelpers
{
    internal class SqlObjectEditHelper : DbObjectEditHelper
    {
        public SqlObjectEditHelper(IIocContainer iocContainer)
            : base(iocContainer)
        {
            // Keyed by object type name, so adding a type that is already present makes
            // Dictionary-style Add throw.
            this.DefaultObjectNamesByType.Add("XmlIndex", "XML");
            this.DefaultObjectNamesByType.Add("SpatialIndex", "SPX");
            this.DefaultObjectNamesByType.Add("ColumnstoreIndex", "CSX");
            this.DefaultObjectNamesByType.Add("HashIndex", "HX");
        }

        protected override int GeneratedNameMaxLength
        {
            get
            {
                // 128 matches the SQL Server identifier length limit (sysname).
                return 128;
            }
        }
        public override IDbObject FindSubDbObject(IDbObject ownerObject, string objectType, string name)
        {
            var table = ownerObject as IDbTable;
            if (table != null)
            {
                // These index kinds are looked up by name in the table's general index list rather
                // than through the base lookup.
                if (objectType == "XmlIndex" || objectType == "SpatialIndex" || objectType == "ColumnstoreIndex")
                    return table.Indexes[table.Indexes.IndexOf(name)];
            }
            return base.FindSubDbObject(ownerObject, objectType, name);
        }

        protected override bool UseComparisonServiceForSimpleRenaming
        {
            get
            {
                return true;
            }
        }

        public override bool AllowAutogenerateName(object obj)
        {
            var file = obj as SqlDbFile;
            // Files get generated names only while not yet created, so existing physical files
            // keep their names.
            if (file != null)
                return file.IsNotCreated;
            var fileGroup = obj as SqlDbFileGroup;
            if (fileGroup != null)
                return true;

            var check = obj as SqlCheckConstraint;
            // A check constraint is renamed automatically only while uncreated and not
            // system-named.
            if (check != null)
                return check.IsNotCreated && !check.IsSystemNamed;

            var index = obj as SqlRelationalIndex;
            if (index != null)
                return index.IsNotCreated;


            return base.AllowAutogenerateName(obj);
        }

        protected override string GetCollectionItemName(object Item)
        {
            var file = Item as SqlDbFile;
            if (file != null)
                return file.Name;
            var fileGroup = Item as SqlDbFileGroup;
            if (fileGroup != null)
                return fileGroup.Name;
            return base.GetCollectionItemName(Item);
        }

        protected override string[] GetPrefixes(object obj)
        {
            var file = obj as SqlDbFile;
            if (file != null)
            {
                // For a database named Sales, a data file gets the prefix Sales and a log file
                // gets the prefixes Sales and log.
                if (file.FileType != DbFileType.Log)
                    return new string[] { file.OwnerObject.Name };
                else
                    return new string[] { file.OwnerObject.Name, "log" };
            }

            return base.GetPrefixes(obj);
        }

        public override string GetDefaultName(object obj)
        {
            if (obj is SqlDbFileGroup)
                return "Filegroup";

            var xmlIndex = obj as SqlXmlIndex;
            if (xmlIndex != null)
            {
                if (!xmlIndex.IsPrimary)
                    return "SXML";
                return "PXML";
            }

            var relIndex = obj as SqlRelationalIndex;
            if (relIndex != null)
            {
                // Primary keys and unique constraints get PK and UK; any other relational index
                // falls through to the base default.
                if (relIndex.IsPrimary)
                    return "PK";
                else
                    if (relIndex.IsUniqueConstraint)
                        return "UK";
            }
            return base.GetDefaultName(obj);
        }
    }
}
