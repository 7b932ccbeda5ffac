/*
 * Maps database objects and view names to the editors and editor forms that handle them. Object
 * editors are chosen by the object's type string, and each one is built with the container that
 * ServiceManager returns for the SQL provider id; an unmatched type yields null. Editor forms are
 * chosen by view name, and an unmatched name throws instead.
 */
using System;
using System.Runtime.CompilerServices;

using Devart.Shell;
using Devart.DbForge;
using DatabaseEditors;
using SqlTableEditors;
using SqlViewEditors;
using ColumnEditors;
using ForeignKeyEditors;

namespace ObjectEditorFactories
{

    internal class ObjectEditorFactory : IDbObjectEditorFactory
    {
        private IIocContainer m_container;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectEditorFactory(IIocContainer container)
        {
            this.m_container = container;
        }

        protected IIocContainer Container
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.m_container; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDbObjectEditor CreateEditor(IDbObject dbObject)
        {
            // Matching is exact and case-sensitive, so "table" falls through to null.
            switch (dbObject.ObjectType)
            {
                case "Database":
                    return new SqlDatabaseEditor(ServiceManager.GetContainer(Constants.SqlProviderId));
                case "Table":
                    return new SqlTableEditor(ServiceManager.GetContainer(Constants.SqlProviderId));
                case "View":
                    return new SqlViewEditor(ServiceManager.GetContainer(Constants.SqlProviderId));
                case "Trigger":
                    return new Devart.DbForge.DbObjects.DbTriggerEditor(ServiceManager.GetContainer(Constants.SqlProviderId));
            }

            // Callers must handle null, since only the four listed types get an editor.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDbObjectEditorForm CreateEditorForm(string viewName, string viewGroup)
        {
            switch (viewName)
            {
                case "Column":
                    return new SqlColumnEditorForm();
                case "ForeignKey":
                    return new ReferentialKeyEditorForm();
            }

            // The message is formatted with the current culture and includes the unmatched view
            // name.
            throw new NotSupportedException(string.Format(System.Globalization.CultureInfo.CurrentCulture, DbErrorsRes.ObjectEditorFactory_NotSupported, viewName));
        }
    }
}
