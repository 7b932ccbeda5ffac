/*
 * Lists a table's columns, creating a column view model for each and keeping them in a typed
 * binding list.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Devart.DbForge.DbObjects;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.DbForge;
using ColumnViewModels;

namespace TableColumnViewModels
{
    internal class TableColumnsViewModel : DbTableColumnsViewModel
    {
        /// <summary>
        /// Returns an empty sequence when no object is loaded; otherwise the item at that index
        /// must be a column view model, or the cast throws.
        /// </summary>
        public IEnumerable<string> GetDefaultNames(int index)
        {
            if (DbObject == null)
                return new string[0];
            return ((SqlColumnViewModel)Items[index]).GetDefaultNames();
        }
        
        protected override IBindingList CreateItemsList()
        {
            return new BindingList<SqlColumnViewModel>();
        }

        /// <summary>
        /// The object's type is ignored, so every column gets the same view model type that the
        /// list created above holds.
        /// </summary>
        protected override DbObjectViewModel CreateViewModelInstance(IDbObject dbObject)
        {
            return new SqlColumnViewModel();
        }
    }
}
