using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Devart.DbForge.DbObjectModels;
using Devart.Shell.Controls;

namespace Devart.DbForge.DbObjects
{
    partial class DbTableColumnsView
    {
        private System.ComponentModel.IContainer components;
        private BarButtonItem biMoveUp;
        private BarButtonItem biMoveDown;
        private BarButtonItem biDelete;
        private BarButtonItem biFindColumn;
        private BarButtonItem biInsertColumn;
        private BarButtonItem biNewColumn;
        private RepositoryItemComboBox riType;
        private Timer _gridDragTimer;
        private RepositoryItemMemoPopupEdit riComment;

        #region Windows Forms Designer generated code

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

        /// <summary>
        /// Method for required designer support &#8211; do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            biNewColumn = new BarButtonItem();
            biMoveUp = new BarButtonItem();
            biMoveDown = new BarButtonItem();
            biDelete = new BarButtonItem();
            biFindColumn = new BarButtonItem();
            biInsertColumn = new BarButtonItem();
            riType = new RepositoryItemComboBox();
            riComment = new RepositoryItemMemoPopupEdit();
            _gridDragTimer = new Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riComment)).BeginInit();
            this.SuspendLayout();
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.biNewColumn),
            new LinkPersistInfo(this.biInsertColumn),
            new LinkPersistInfo(this.biFindColumn),
            new LinkPersistInfo(this.biMoveUp, true),
            new LinkPersistInfo(this.biMoveDown),
            new LinkPersistInfo(this.biDelete, true)});
            // 
            // biNewColumn
            // 
            this.biNewColumn.Caption = "New column";
            this.biNewColumn.Id = 0;
            this.biNewColumn.ItemShortcut = new BarShortcut(Keys.Insert);
            this.biNewColumn.Name = "biNewColumn";
            this.biNewColumn.ItemClick += new ItemClickEventHandler(this.biNewColumn_ItemClick);
            // 
            // biMoveUp
            // 
            this.biMoveUp.Caption = "Move column up";
            this.biMoveUp.Id = 1;
            this.biMoveUp.ItemShortcut = new BarShortcut((Keys)(Keys.Control | Keys.Up));
            this.biMoveUp.Name = "biMoveUp";
            this.biMoveUp.ItemClick += new ItemClickEventHandler(this.biMoveUp_ItemClick);
            // 
            // biMoveDown
            // 
            this.biMoveDown.Caption = "Move column down";
            this.biMoveDown.Id = 2;
            this.biMoveDown.ItemShortcut = new BarShortcut((Keys)(Keys.Control | Keys.Down));
            this.biMoveDown.Name = "biMoveDown";
            this.biMoveDown.ItemClick += new ItemClickEventHandler(this.biMoveDown_ItemClick);
            // 
            // biDelete
            // 
            this.biDelete.Caption = "Delete column";
            this.biDelete.Id = 3;
            this.biDelete.ItemShortcut = new BarShortcut((Keys)(Keys.Control | Keys.Delete));
            this.biDelete.Name = "biDelete";
            this.biDelete.ItemClick += new ItemClickEventHandler(this.biDelete_ItemClick);
            // 
            // biFindColumn
            // 
            this.biFindColumn.Caption = "Find column";
            this.biFindColumn.Id = 4;
            this.biFindColumn.Name = "biFindColumn";
            this.biFindColumn.ItemClick += new ItemClickEventHandler(this.biFindColumn_ItemClick);
            // 
            // biInsertColumn
            // 
            this.biInsertColumn.Caption = "Insert column";
            this.biInsertColumn.Id = 5;
            this.biInsertColumn.Name = "biInsertColumn";
            this.biInsertColumn.ItemClick += new ItemClickEventHandler(this.biInsertColumn_ItemClick);
            // 
            // riType
            // 
            this.riType.AutoHeight = false;
            this.riType.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.riType.Name = "riType";
            this.riType.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.riType_QueryPopUp);
            // 
            // riComment
            // 
            this.riComment.AutoHeight = false;
            this.riComment.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.riComment.Name = "riComment";
            this.riComment.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            // 
            // _gridDragTimer
            // 
            this._gridDragTimer.Interval = 200;
            this._gridDragTimer.Tick += new EventHandler(this._gridDragTimer_Tick);
            // 
            // DbTableColumnsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DbTableColumnsView";
            this.Size = new System.Drawing.Size(354, 193);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riComment)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private void ApplyResources()
        {
            biNewColumn.Caption = DbEditorsRes.DbTableColumnsView_biNewColumn_Caption;
            biMoveUp.Caption = DbEditorsRes.DbTableColumnsView_biMoveUp_Caption;
            biMoveDown.Caption = DbEditorsRes.DbTableColumnsView_biMoveDown_Caption;
            biDelete.Caption = DbEditorsRes.DbTableColumnsView_biDelete_Caption;
            biFindColumn.Caption = DbEditorsRes.DbTableColumnsView_biFindColumn_Caption;
            biInsertColumn.Caption = DbEditorsRes.DbTableColumnsView_biInsertColumn_Caption;
        }
    }
}
