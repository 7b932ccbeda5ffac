/*
 * Extends the table-constraints view with a context-menu command for adding a nonclustered hash
 * primary key. It also gives default constraints their own icon and shows a localized "Unnamed"
 * label for blank constraint names. The constructor builds the designer parts, swaps in localized
 * text, assigns the icon and then sets the popup menu's final item order. UpdatePopupMenuButtons
 * asks the view model whether the hash key kind is allowed and supported, and enables or hides the
 * item to match.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using TableConstraints;
namespace ConstraintsViews
{
    internal class ConstraintsTreeView : DbTableConstraintsView
    {
        private IContainer components;
        private BarButtonItem biAddHashPrimaryKey;

        public ConstraintsTreeView()
        {
            InitializeComponent();
            LocalizeComponent();
            InitializeImages();
            // Assigning a new LinksInfo drops the link InitializeComponent added, so the hash key
            // item appears once, in the order built below.
            popupMenu.LinksPersistInfo = new LinksInfo();
            // BeginGroup draws separators that split the add commands from the delete command.
            popupMenu.LinksPersistInfo.Add(new LinkPersistInfo(biAddCheckConstraint) { BeginGroup = true });
            popupMenu.LinksPersistInfo.Add(new LinkPersistInfo(biAddForeignKey));
            popupMenu.LinksPersistInfo.Add(new LinkPersistInfo(biAddPrimaryKey));
            popupMenu.LinksPersistInfo.Add(new LinkPersistInfo(biAddHashPrimaryKey));
            popupMenu.LinksPersistInfo.Add(new LinkPersistInfo(biAddUniqueKey));
            popupMenu.LinksPersistInfo.Add(new LinkPersistInfo(biDeleteConstraint) { BeginGroup = true });
        }

        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new TableConstraintsViewModel();
        }

        protected override int GetConstraintTypeImageIndex(string constraintType)
        {
            // Default constraints use their own image from the shared image list; every other type
            // falls through to the base lookup.
            if (constraintType == "DefaultConstraint")
            {
                return ServiceManager.Images.GetImageIndex(2403, SkinColors.Blue);
            }
            return base.GetConstraintTypeImageIndex(constraintType);
        }

        protected override void UpdatePopupMenuButtons()
        {
            base.UpdatePopupMenuButtons();
            // Enabled reflects whether a hash key can be added right now, such as when no primary
            // key exists yet.
            biAddHashPrimaryKey.Enabled = base.ConstraintsViewModel.AllowAddConstraint("HashPrimaryKey");
            // When the view model reports the kind as unsupported, the item is hidden entirely
            // rather than only greyed out.
            biAddHashPrimaryKey.Visibility = ((!base.ConstraintsViewModel.IsConstraintSupported("HashPrimaryKey")) ? BarItemVisibility.Never : BarItemVisibility.Always);
        }

        private void InitializeImages()
        {
            // With no image service registered, the item is left without an icon instead of
            // throwing.
            if (!(ServiceManager.Images == null))
            {
                biAddHashPrimaryKey.ImageIndex = ServiceManager.Images.GetImageIndex(1014, SkinColors.Blue);
            }
        }

        private void biAddHashPrimaryKey_ItemClick(object sender, ItemClickEventArgs e)
        {
            ProcessAddConstraint("HashPrimaryKey");
        }

        private void riConstraintName_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Null, empty or non-string values all take this branch, because the "as" cast yields
            // null for non-strings.
            if (string.IsNullOrEmpty(e.Value as string))
            {
                e.DisplayText = DbEditorsSR.Unnamed;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            biAddHashPrimaryKey = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)barManager).BeginInit();
            ((System.ComponentModel.ISupportInitialize)riConstraintName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu).BeginInit();
            barManager.Items.AddRange(new BarItem[] { biAddHashPrimaryKey });
            biAddHashPrimaryKey.Caption = "Add Nonclustered &Hash Primary Key";
            biAddHashPrimaryKey.Id = 0;
            biAddHashPrimaryKey.Name = "biAddHashPrimaryKey";
            biAddHashPrimaryKey.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(biAddHashPrimaryKey_ItemClick);
            popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new LinkPersistInfo(biAddHashPrimaryKey) });
            riConstraintName.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(riConstraintName_CustomDisplayText);
            components = new System.ComponentModel.Container();
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ((System.ComponentModel.ISupportInitialize)barManager).EndInit();
            ((System.ComponentModel.ISupportInitialize)riConstraintName).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu).EndInit();
            base.ResumeLayout(false);
        }

        private void LocalizeComponent()
        {
            // Replaces the designer's literal caption with the resource text.
            biAddHashPrimaryKey.Caption = SqlObjectEditorsRes.SqlTableConstraintsView_biAddHashPrimaryKey_Caption;
        }
    }
}
