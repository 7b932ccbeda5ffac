/*
 * Shows a collection of database objects as a read-only grid and raises events when the user picks
 * an object or moves between rows. Setting Collection or calling Reload both go through
 * ShowObjects. ShowObjects sets up the grid columns when the collection name changes, then
 * rebuilds the rows of the backing DataTable from GetDbObjectRow. Each row holds a display string
 * and, in a hidden column, the object itself, which SelectedObject reads back from the focused
 * row. A double-click on a cell or the Enter key raises ObjectSelected, and focus changes raise
 * SelectionChanged except while the rows are being rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Devart.DbForge.DbObjects;
using Devart.Shell;
using Devart.Shell.Common;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using static Devart.Shell.ServiceManager;

namespace Devart.DbForge.Security
{
    public class DbObjectCollectionViewer : UserControl, IDbObjectCollectionViewer
    {
        private Container components = null;
        private DbObjectCollection collection = null;
        private DataColumn colName;
        /// <summary>
        /// Set only while ShowObjects clears and refills the rows, so the focus changes this causes
        /// don't raise SelectionChanged.
        /// </summary>
        private bool ignoreChange = false;
        private DataColumn colDbObject;
        private DevExpress.XtraGrid.GridControl dgDbObjects;
        private DevExpress.XtraGrid.Views.Grid.GridView dgDbObjectsView;
        /// <summary>
        /// Column 0 holds the display name and column 1 the DbObject; GetDbObjectRow and
        /// SelectedObject both rely on this order.
        /// </summary>
        protected DataTable dtDbObjects;

        protected string helpKeyword = CommonHelpKeywords.TopicNotFound;
        /// <summary>
        /// The constructor applies these names to the designer-created columns, and FillTable finds
        /// the column to hide by columnDbObject.
        /// </summary>
        protected static string columnName = "Name";
        protected static string columnDbObject = "DbObject";

        public DbObjectCollectionViewer()
        {
            InitializeComponent();

            // Localization only sets the caption of colName; the ColumnName assignments that
            // follow set the keys used to look the columns up.
            LocalizeText();
            colName.ColumnName = columnName;
            colDbObject.ColumnName = columnDbObject;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Interfaces
        #region IObjectEditor implementation
        public string HelpKeyword
        {
            get { return helpKeyword; }
        }

        public System.Windows.Forms.Control Editor
        {
            get { return this; }
        }
        #endregion

        public Devart.DbForge.DbObjects.DbObjectCollection Collection
        {
            get { return collection; }
            // Assigning the same instance does nothing; any other value, null included, goes to
            // ShowObjects, which also stores it.
            set
            {
                if (collection != value)
                {
                    ShowObjects(value);
                }
            }
        }

        public object SelectedObject
        {
            get
            {
                // When the focused handle has no data row, for example in an empty grid, this
                // returns null; otherwise index 1 is the DbObject column.
                DataRow row = dgDbObjectsView.GetDataRow(dgDbObjectsView.FocusedRowHandle);
                if (row != null)
                    return row[1];
                else
                    return null;
            }
        }
        #endregion
        #region Public members
        /// <summary>
        /// The argument is cast to DbObjectCollection, so other IDbObjectCollection types throw
        /// InvalidCastException, while null passes and empties the grid.
        /// </summary>
        public virtual void Reload(IDbObjectCollection dbObjectCollection)
        {
            ShowObjects((DbObjectCollection)dbObjectCollection);
        }
        #endregion

        /// <summary>
        /// Occurs when the value of the SelectedObject property is changed.
        /// </summary>
        public event System.EventHandler ObjectSelected;
        /// <summary>
        /// Occurs when the selection of the grid cell is changed.
        /// </summary>
        public event System.EventHandler SelectionChanged;
        #region Protected members
        /// <summary>
        /// Get schema row for specific dbObject.
        /// </summary>
        /// <param name="dbObject"></param>
        /// <returns></returns>
        protected virtual object[] GetDbObjectRow(DbObject dbObject)
        {
            // Derived viewers may override this; the array has to line up with the columns of
            // dtDbObjects, and a null result skips that object.
            return new object[2] { dbObject.ToString(), dbObject };
        }

        #endregion
        #region Private members

        private void OnClick()
        {
            // Hit-testing at the cursor keeps a double-click on a header or empty space from
            // raising ObjectSelected; only a double-click on a row cell raises it.
            Point pt = dgDbObjects.PointToClient(Cursor.Position);
            GridHitInfo hi = dgDbObjectsView.CalcHitInfo(pt);
            if (hi.InRowCell && ObjectSelected != null)
                ObjectSelected(this, EventArgs.Empty);
        }

        private void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        private void ShowObjects(DbObjectCollection newDbObjCollection)
        {
            // Column setup runs when nothing is stored yet or when the new name differs, and is
            // skipped for a same-name or null collection. A failure is traced, not rethrown, and
            // the rows are still refilled.
            if ((collection == null) || (newDbObjCollection != null && !(collection.Name.Equals(newDbObjCollection.Name))))
            {
                Wait.Start();

                try
                {
                    FillTable();
                }
                catch (Exception ex)
                {
                    Tracer.WriteException(ex);
                }
                finally
                {
                    Wait.Stop();
                }
            }

            // Stored before the refill, so Collection returns the new value even if building the
            // rows throws.
            collection = newDbObjCollection;

            ignoreChange = true;
            try
            {
                // Old rows are cleared even when the new collection is null, which leaves an empty
                // grid.
                dtDbObjects.Rows.Clear();

                if (newDbObjCollection != null)
                {
                    // The finally makes EndLoadData run even if GetDbObjectRow throws partway
                    // through the loop.
                    dtDbObjects.BeginLoadData();
                    try
                    {
                        for (int i = 0; i < newDbObjCollection.Count; i++)
                        {
                            object[] item = GetDbObjectRow(newDbObjCollection[i]);
                            if (item != null)
                            {
                                DataRow r = dtDbObjects.NewRow();
                                r.ItemArray = item;
                                dtDbObjects.Rows.Add(r);
                            }
                        }
                    }
                    finally
                    {
                        dtDbObjects.EndLoadData();
                    }
                }
            }
            finally
            {
                ignoreChange = false;
            }

            // This runs after ignoreChange is reset, so focusing the first row can raise
            // SelectionChanged.
            if (dgDbObjectsView.RowCount > 0)
                dgDbObjectsView.FocusedRowHandle = 0;

            FitColumns();
        }

        private void FillTable()
        {
            dgDbObjects.DataSource = dtDbObjects;
            dgDbObjectsView.OptionsBehavior.Editable = true;
            // PopulateColumns makes one grid column per table column; the loop then blocks focus,
            // moving, sorting, filtering and editing on each of them.
            dgDbObjectsView.PopulateColumns(dtDbObjects);
            for (int i = 0; i < dgDbObjectsView.Columns.Count; i++)
            {
                dgDbObjectsView.Columns[i].OptionsColumn.AllowFocus = false;
                dgDbObjectsView.Columns[i].OptionsColumn.AllowMove = false;
                dgDbObjectsView.Columns[i].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                dgDbObjectsView.Columns[i].OptionsFilter.AllowFilter = false;
                dgDbObjectsView.Columns[i].OptionsColumn.AllowEdit = false;
                dgDbObjectsView.Columns[i].OptionsColumn.FixedWidth = false;
            }
            // The object column stays bound so SelectedObject can read it, but it is not shown.
            dgDbObjectsView.Columns[columnDbObject].Visible = false;
        }

        private void FitColumns()
        {
            // Example: if the best widths total 180 px and the grid is 300 px wide, auto width
            // stretches the columns to fill it; if they total 400 px, the columns get best-fit
            // widths and the grid can scroll horizontally.
            dgDbObjectsView.OptionsView.ColumnAutoWidth = false;
            if (CalcMinColumsWidth() <= dgDbObjects.Width)
                dgDbObjectsView.OptionsView.ColumnAutoWidth = true;
            else
                dgDbObjectsView.BestFitColumns();
        }

        private int CalcMinColumsWidth()
        {
            int minWidth = 0;
            // Only visible columns are summed, so the hidden object column adds nothing.
            foreach (GridColumn col in dgDbObjectsView.VisibleColumns)
            {
                minWidth += dgDbObjectsView.CalcColumnBestWidth(col);
            }
            return minWidth;
        }

        #region Component Designer generated code
        /// <summary>
        /// Builds the two-column table and binds the view to the grid. The view starts non-editable
        /// with column auto width off, and double-click, key and focus handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.colName = new System.Data.DataColumn();
            this.colDbObject = new System.Data.DataColumn();
            this.dtDbObjects = new System.Data.DataTable();
            this.dgDbObjects = new DevExpress.XtraGrid.GridControl();
            this.dgDbObjectsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.dtDbObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgDbObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgDbObjectsView)).BeginInit();
            this.SuspendLayout();
            // 
            // colName
            // 
            this.colName.DefaultValue = "";
            this.colName.Caption = "Name";
            // 
            // colDbObject
            // 
            this.colDbObject.DataType = typeof(object);
            // 
            // dtDbObjects
            // 
            this.dtDbObjects.Columns.AddRange(new System.Data.DataColumn[] {
            this.colName,
            this.colDbObject});
            // 
            // dgDbObjects
            // 
            this.dgDbObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgDbObjects.EmbeddedNavigator.Name = "";
            this.dgDbObjects.MainView = this.dgDbObjectsView;
            this.dgDbObjects.Name = "dgDbObjects";
            this.dgDbObjects.TabIndex = 0;
            this.dgDbObjects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dgDbObjectsView});
            this.dgDbObjects.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            // 
            // dgDbObjectsView
            // 
            this.dgDbObjectsView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dgDbObjectsView.GridControl = this.dgDbObjects;
            this.dgDbObjectsView.Name = "dgDbObjectsView";
            this.dgDbObjectsView.OptionsBehavior.Editable = false;
            this.dgDbObjectsView.OptionsCustomization.AllowFilter = false;
            this.dgDbObjectsView.OptionsCustomization.AllowGroup = false;
            this.dgDbObjectsView.OptionsCustomization.AllowSort = false;
            this.dgDbObjectsView.OptionsMenu.EnableColumnMenu = false;
            this.dgDbObjectsView.OptionsMenu.EnableFooterMenu = false;
            this.dgDbObjectsView.OptionsMenu.EnableGroupPanelMenu = false;
            this.dgDbObjectsView.OptionsNavigation.AutoFocusNewRow = true;
            this.dgDbObjectsView.OptionsNavigation.UseTabKey = false;
            this.dgDbObjectsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.dgDbObjectsView.OptionsView.ColumnAutoWidth = false;
            this.dgDbObjectsView.OptionsView.ShowGroupPanel = false;
            this.dgDbObjectsView.OptionsView.RowAutoHeight = true;
            this.dgDbObjectsView.OptionsView.ShowIndicator = false;
            this.dgDbObjectsView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this.dgDbObjectsView.DoubleClick += new System.EventHandler(this.dgDbObjectsView_DoubleClick);
            this.dgDbObjectsView.KeyDown += new KeyEventHandler(this.dgDbObjectsView_KeyDown);
            this.dgDbObjectsView.FocusedRowChanged += new FocusedRowChangedEventHandler(this.dgDbObjectsView_FocusedRowChanged);
            this.dgDbObjectsView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            // 
            // DbObjectCollectionViewer
            // 
            this.Controls.Add(this.dgDbObjects);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "DbObjectCollectionViewer";
            ((System.ComponentModel.ISupportInitialize)(this.dtDbObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgDbObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgDbObjectsView)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private void LocalizeText()
        {

            // Replaces the designer caption set on colName with the localized text.
            this.colName.Caption = DbEditorsRes.DbObjectCollectionViewer_colName_Caption;

        }

        #region Event handler stubs
        private void dgDbObjectsView_DoubleClick(object sender, System.EventArgs e)
        {
            OnClick();
        }

        private void dgDbObjectsView_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter needs a focused row but no cursor position, unlike a double-click, which must
            // land on a cell.
            if (e.KeyCode == Keys.Return && SelectedObject != null && ObjectSelected != null)
                ObjectSelected(this, EventArgs.Empty);
        }

        private void dgDbObjectsView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (!ignoreChange)
                OnSelectionChanged();
        }
        #endregion

        #endregion
    }
}
