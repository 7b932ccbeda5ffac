#region Import

using System.Windows.Forms;
using Devart.DbForge.DbObjects;

#endregion

namespace Devart.DbForge.DbObjects.SqlServer
{
    /// <summary>
    /// Represents a page to edit general properties of SQL Server database objects.
    /// </summary>
    /// <seealso><see cref="SqlDatabaseOptionsEditorPage"/></seealso>
    public partial class SqlDatabaseGeneralEditorPage : MvvmGeneralEditorPage
    {
        #region Contructors and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDatabaseGeneralEditorPage"/> class.
        /// </summary>
        public SqlDatabaseGeneralEditorPage()
        {
            // InitializeComponent must run first: it creates the view fields, so registering
            // before it would pass nulls.
            this.InitializeComponent();

            // Unlike the options page, this page also registers filesView.
            RegisterDbObjectViews(
                new DbObjectView[]
                {
                    this.nameView, this.principalView, this.descriptionView,
                    this.filesView,
            });
        }

        #endregion
    }
}
