/*
 * Editor page for a SQL Server table's storage settings. The constructor registers the name,
 * schema and description views with the base page and subscribes to the storage view model's
 * PropertyChanged. When the base page loads the table, the storage view model is pointed at the
 * clustered index's storage options if one exists, or at the table's own options otherwise. The
 * compression view is then given that same view model. Edits made in either view mark the page as
 * changed, except while a load is in progress.
 */
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Devart.Shell.Common;

using Devart.DbForge.DbObjectModels.SqlServer;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;

using DevExpress.XtraLayout.Utils;

namespace Devart.DbForge.DbObjects.SqlServer
{
    public partial class SqlTableStorageEditorPage : MvvmEditorPage
    {
        public SqlTableStorageEditorPage()
        {
            InitializeComponent();
            InitializeStrings();
            this.RegisterDbObjectViews(new DbObjectView[] {
                this.nameView,
                this.schemaView,
                this.descriptionView
            });


            // Subscribed once here; the same view model instance later receives a new DbObject on
            // each load, so the handler stays attached.
            storageView.ViewModel.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(this.storageView_PropertyChanged);
        }

        public override string Id
        {
            get { return "PageStorage"; }
        }

        private SqlTable Table
        {
            get
            {
                return (SqlTable)this.LocalObject;
            }
        }

        protected override void LoadToControlsInternal(DbObject localObject)
        {
            base.LoadToControlsInternal(localObject);

            var cIndex = this.Table.GetClusteredIndex();
            // A table with a clustered index has its storage edited through that index's options;
            // a heap uses the table's own options.
            storageView.ViewModel.DbObject = cIndex == null ? this.Table.StorageOptions : cIndex.StorageOptions;
            // Both views share one view model, so a compression edit raises the same
            // PropertyChanged that storageView_PropertyChanged listens to.
            compressionView.ViewModel = storageView.ViewModel;

        }

        protected override void UpdateAutoScrollMinSize()
        {
            base.UpdateAutoScrollMinSize();
            // Scaled sizes keep the scroll thresholds at 200 logical pixels of height and 300 of
            // panel width under high DPI.
            scrMain.AutoScrollMinSize = GetScaledSize(0, 200);
            scMain.Panel2.AutoScrollMinSize = GetScaledSize(300, 0);
        }

        #region Other
        private void InitializeStrings()
        {
            lbSeparator.Text = SqlObjectEditorsRes.SqlTableStorageEditorPage_lbSeparator_Text;
        }

        private void storageView_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Assigning DbObject during LoadToControlsInternal fires PropertyChanged; this guard
            // keeps a load from marking the object as modified.
            if (this.Loading)
                return;
            this.OnDbObjectChanged();
        }
        #endregion
    }
}
