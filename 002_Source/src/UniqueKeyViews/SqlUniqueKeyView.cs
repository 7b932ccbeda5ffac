/*
 * Implements the editor page for a SQL Server unique key constraint, with General, Options,
 * Storage and Fragmentation tabs. The constructor builds the controls, then replaces their
 * captions with resource strings and gives the tabs images. InitializeBinding links the name,
 * index type and description editors to a ConstraintViewModel. It also hands the storage options
 * and the table's relational index for this constraint to the child views. RemoveBinding detaches
 * the child views again.
 */
using System.Windows.Forms;
using App.ConstraintIndexes;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using Devart.Shell.Common;
using DevExpress.XtraLayout;
using SqlIndexEditor;

namespace UniqueKeyViews
{
    internal partial class SqlUniqueKeyView : DbConstraintView
    {
        /// <summary>
        /// InitializeComponent must run first, because localization, images and the binding-context
        /// setting all change controls that it creates.
        /// </summary>
        public SqlUniqueKeyView()
        {
            InitializeComponent();
            InitializeLocalization();
            InitializeImages();
            lcMain.UseLocalBindingContext = true;
        }

        /// <summary>
        /// Hides the base ViewModel with a typed cast, which holds because CreateViewModelInstance
        /// supplies a ConstraintViewModel; any other type would throw InvalidCastException here.
        /// </summary>
        private new ConstraintViewModel ViewModel
        {
            get { return (ConstraintViewModel)base.ViewModel; }
        }

        /// <summary>
        /// Is looked up again on every read and returns null while no object is loaded; DbObject
        /// must be a DbUniqueKey or the cast throws.
        /// </summary>
        private SqlRelationalIndex RelationalIndex
        {
            get
            {
                if (DbObject != null)
                {
                    return SqlTable.GetRelationalIndexByConstraint(Table, (DbUniqueKey)DbObject);
                }
                return null;
            }
        }

        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new ConstraintViewModel();
        }

        /// <summary>
        /// Every binding uses OnPropertyChanged, so each edit reaches the view model at once rather
        /// than when focus leaves the editor.
        /// </summary>
        protected override void InitializeBinding()
        {
            base.InitializeBinding();
            BindingHelper.Bind(edName, "Text", ViewModel.NameViewModel, "ObjectName", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(edName, "Enabled", ViewModel.NameViewModel, "Enabled", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(cbIndexType, "EditValue", ViewModel, "IndexType", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(edDescription, "Text", ViewModel.GetCommentViewModel(), "Comment", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(edDescription, "Enabled", ViewModel.GetCommentViewModel(), "Enabled", DataSourceUpdateMode.OnPropertyChanged);
            columnsView.ViewModel = ViewModel;
            storageView.ViewModel = ViewModel.StorageOptions;
            fragmentationView.ViewModel.DbObject = RelationalIndex;
            optionsView.ViewModel.DbObject = RelationalIndex;
            // Clearing first keeps the index-type list from gaining duplicate entries when binding
            // is set up again.
            cbIndexType.Properties.Items.Clear();
            cbIndexType.Properties.Items.AddRange(SqlIndexViewModel.GetIndexTypeOptions());
        }

        /// <summary>
        /// Child views are detached only after the base class has removed its own bindings.
        /// </summary>
        protected override void RemoveBinding()
        {
            base.RemoveBinding();
            storageView.ViewModel = null;
            columnsView.ViewModel = null;
            fragmentationView.ViewModel = null;
        }

        private void InitializeImages()
        {
            lcMain.Images = ServiceManager.Images.ImageList;
            lcgMain.CaptionImageIndex = ServiceManager.Images.GetImageIndex(1016);
            lcgOptions.CaptionImageIndex = ServiceManager.Images.GetImageIndex(18);
            lcgStorage.CaptionImageIndex = ServiceManager.Images.GetImageIndex(1006);
            lcgFragmentation.CaptionImageIndex = ServiceManager.Images.GetImageIndex(2432);
        }

        /// <summary>
        /// The partition list is enabled only while the Fragmentation tab is selected; the designer
        /// starts it disabled.
        /// </summary>
        private void tcMain_SelectedPageChanged(object sender, LayoutTabPageChangedEventArgs e)
        {
            fragmentationView.SetPartitionListEnabled(e.Page == lcgFragmentation);
        }

        /// <summary>
        /// Overwrites the literal texts set by the designer with localized resource strings.
        /// </summary>
        private void InitializeLocalization()
        {
            layoutControlGroup.Text = SqlObjectEditorsRes.SqlUniqueKeyView_Root_Text;
            tcgMain.Text = SqlObjectEditorsRes.SqlUniqueKeyView_tcgMain_Text;
            lcgMain.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lcgMain_Text;
            lciConstraintColumns.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lciConstraintColumns_Text;
            lcgNameAndType.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lcgNameAndType_Text;
            lciName.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lciName_Text;
            lciIndexType.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lciIndexType_Text;
            lcgDescription.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lcgDescription_Text;
            lciDescription.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lciDescription_Text;
            lcgOptions.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lcgOptions_Text;
            lciOptions.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lciOptions_Text;
            lcgStorage.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lcgStorage_Text;
            lciStorage.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lciStorage_Text;
            lcgFragmentation.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lcgFragmentation_Text;
            lciFragmentation.Text = SqlObjectEditorsRes.SqlUniqueKeyView_lciFragmentation_Text;
        }
    }
}
