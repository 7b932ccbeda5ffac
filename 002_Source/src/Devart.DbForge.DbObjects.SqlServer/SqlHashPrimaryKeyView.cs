/*
 * Edits a primary key backed by a hash index, using a name box, a description popup, a disabled
 * index-type combo and an embedded constraint-columns grid in one layout control. The constructor
 * builds the controls, then swaps the designer captions for resource strings, then gives the
 * layout control its own binding context. InitializeBinding ties the editors to the
 * ConstraintViewModel made by CreateViewModelInstance and hands the same view model to the columns
 * grid. RemoveBinding detaches the grid again.
 */
#region Using directives

using Devart.DbForge.SqlServer;

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using App.ConstraintIndexes;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using Devart.DbForge.DbObjects;
using Devart.Shell.Common;
using Devart.Shell.Controls;

#endregion Using directives

namespace Devart.DbForge.DbObjects.SqlServer
{
	public class SqlHashPrimaryKeyView : DbConstraintView
	{
		#region Fields

		private IContainer components;
		private LayoutControl lcMain;
		private LayoutControlGroup lcgRoot;
		private TextEdit edName;
		private LayoutControlItem lciName;
		private MemoPopupEdit edDescription;
		private LayoutControlItem lciDescription;
		private ComboBoxEdit cbIndexType;
		private LayoutControlItem lciIndexType;
		private DbConstraintColumnsView сolumnsView;
		private LayoutControlItem lciColumns;

		#endregion Fields

		#region Initialization

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SqlHashPrimaryKeyView()
		{
			InitializeComponent();
			CaptionizeComponent();
			// Gives the layout control a binding context of its own rather than the parent's, and
			// the bindings made in InitializeBinding are created under it.
			lcMain.UseLocalBindingContext = true;
		}

		#endregion Initialization

		#region Properties

		/// <summary>
		/// Casts ViewModel on every read and throws if it is not a ConstraintViewModel, the type
		/// CreateViewModelInstance returns.
		/// </summary>
		private ConstraintViewModel vm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (ConstraintViewModel)ViewModel; }
		}

		/// <summary>
		/// Resolves the table's relational index for the edited key on every read. The edited
		/// object is cast to DbUniqueKey and the result to SqlRelationalHashIndex, and either cast
		/// throws on a different type.
		/// </summary>
		private SqlRelationalHashIndex CurrentObject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (SqlRelationalHashIndex)SqlTable.GetRelationalIndexByConstraint(Table, (DbUniqueKey)DbObject); }
		}

		#endregion Properties

		#region Methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new ConstraintViewModel();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitializeBinding()
		{
			base.InitializeBinding();
			// OnPropertyChanged pushes each edit to the view model as it happens, not when the
			// editor loses focus.
			BindingHelper.Bind<TextEdit>(edName, "Text", vm.NameViewModel, "ObjectName", DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind<TextEdit>(edName, "Enabled", vm.NameViewModel, "Enabled", DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind<MemoPopupEdit>(edDescription, "Text", vm.GetCommentViewModel(), "Comment", DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind<MemoPopupEdit>(edDescription, "Enabled", vm.GetCommentViewModel(), "Enabled", DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind<ComboBoxEdit>(cbIndexType, "EditValue", vm, "IndexType", DataSourceUpdateMode.OnPropertyChanged);
			// The grid shares this view's view model directly rather than through a binding.
			сolumnsView.ViewModel = ViewModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void RemoveBinding()
		{
			base.RemoveBinding();
			// Clearing the grid's view model stops it holding the old model once bindings are
			// gone.
			сolumnsView.ViewModel = null;
		}

		#endregion Methods

		#region System

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			lcMain = new LayoutControl();
			сolumnsView = new DbConstraintColumnsView();
			cbIndexType = new ComboBoxEdit();
			edDescription = new MemoPopupEdit();
			edName = new TextEdit();
			lcgRoot = new LayoutControlGroup();
			lciName = new LayoutControlItem();
			lciDescription = new LayoutControlItem();
			lciColumns = new LayoutControlItem();
			lciIndexType = new LayoutControlItem();
			((ISupportInitialize)lcMain).BeginInit();
			lcMain.SuspendLayout();
			((ISupportInitialize)cbIndexType).BeginInit();
			((ISupportInitialize)cbIndexType.Properties).BeginInit();
			((ISupportInitialize)edDescription).BeginInit();
			((ISupportInitialize)edDescription.Properties).BeginInit();
			((ISupportInitialize)edName).BeginInit();
			((ISupportInitialize)edName.Properties).BeginInit();
			((ISupportInitialize)lcgRoot).BeginInit();
			((ISupportInitialize)lciName).BeginInit();
			((ISupportInitialize)lciDescription).BeginInit();
			((ISupportInitialize)lciColumns).BeginInit();
			((ISupportInitialize)lciIndexType).BeginInit();
			SuspendLayout();
			//
			// lcMain
			//
			lcMain.AllowCustomizationMenu = false;
			lcMain.Controls.Add(сolumnsView);
			lcMain.Controls.Add(cbIndexType);
			lcMain.Controls.Add(edDescription);
			lcMain.Controls.Add(edName);
			lcMain.Dock = DockStyle.Fill;
			lcMain.Location = new System.Drawing.Point(0, 0);
			lcMain.Margin = new Padding(0);
			lcMain.Name = "lcMain";
			lcMain.Root = lcgRoot;
			lcMain.Size = new System.Drawing.Size(479, 508);
			lcMain.TabIndex = 0;
			lcMain.Text = "layoutControl1";
			//
			// сolumnsView
			//
			сolumnsView.Location = new System.Drawing.Point(0, 77);
			сolumnsView.Margin = new Padding(0);
			сolumnsView.Name = "сolumnsView";
			сolumnsView.Size = new System.Drawing.Size(479, 431);
			сolumnsView.TabIndex = 5;
			//
			// cbIndexType
			//
			cbIndexType.Enabled = false;
			cbIndexType.Location = new System.Drawing.Point(63, 28);
			cbIndexType.Margin = new Padding(4, 4, 8, 0);
			cbIndexType.MinimumSize = new System.Drawing.Size(100, 0);
			cbIndexType.Name = "cbIndexType";
			cbIndexType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cbIndexType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			cbIndexType.Size = new System.Drawing.Size(172, 20);
			cbIndexType.StyleController = lcMain;
			cbIndexType.TabIndex = 3;
			//
			// edDescription
			//
			edDescription.Location = new System.Drawing.Point(306, 0);
			edDescription.MinimumSize = new System.Drawing.Size(100, 0);
			edDescription.Name = "edDescription";
			edDescription.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			edDescription.Size = new System.Drawing.Size(173, 20);
			edDescription.StyleController = lcMain;
			edDescription.TabIndex = 2;
			//
			// edName
			//
			edName.Location = new System.Drawing.Point(63, 0);
			edName.MinimumSize = new System.Drawing.Size(100, 0);
			edName.Name = "edName";
			edName.Size = new System.Drawing.Size(172, 20);
			edName.StyleController = lcMain;
			edName.TabIndex = 1;
			//
			// lcgRoot
			//
			lcgRoot.CustomizationFormText = "lcgRoot";
			lcgRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			lcgRoot.GroupBordersVisible = false;
			lcgRoot.Items.AddRange(new BaseLayoutItem[] { lciName, lciDescription, lciColumns, lciIndexType });
			lcgRoot.Location = new System.Drawing.Point(0, 0);
			lcgRoot.Name = "lcgRoot";
			lcgRoot.OptionsItemText.TextToControlDistance = 4;
			lcgRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
			lcgRoot.Size = new System.Drawing.Size(479, 508);
			lcgRoot.Text = "lcgRoot";
			lcgRoot.TextVisible = false;
			//
			// lciName
			//
			lciName.Control = edName;
			lciName.CustomizationFormText = "N&ame:";
			lciName.Location = new System.Drawing.Point(0, 0);
			lciName.Name = "lciName";
			lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 0, 0);
			lciName.Size = new System.Drawing.Size(239, 20);
			lciName.Text = "N&ame:";
			lciName.TextSize = new System.Drawing.Size(59, 13);
			//
			// lciDescription
			//
			lciDescription.Control = edDescription;
			lciDescription.CustomizationFormText = "Desc&ription:";
			lciDescription.Location = new System.Drawing.Point(239, 0);
			lciDescription.Name = "lciDescription";
			lciDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 0, 0);
			lciDescription.Size = new System.Drawing.Size(240, 48);
			lciDescription.Text = "Desc&ription:";
			lciDescription.TextSize = new System.Drawing.Size(59, 13);
			//
			// lciColumns
			//
			lciColumns.Control = сolumnsView;
			lciColumns.CustomizationFormText = "&Columns:";
			lciColumns.Location = new System.Drawing.Point(0, 48);
			lciColumns.Name = "lciColumns";
			lciColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 12, 0);
			lciColumns.Size = new System.Drawing.Size(479, 460);
			lciColumns.Text = "&Columns:";
			lciColumns.TextLocation = DevExpress.Utils.Locations.Top;
			lciColumns.TextSize = new System.Drawing.Size(59, 13);
			//
			// lciIndexType
			//
			lciIndexType.Control = cbIndexType;
			lciIndexType.CustomizationFormText = "Index T&ype:";
			lciIndexType.Location = new System.Drawing.Point(0, 20);
			lciIndexType.Name = "lciIndexType";
			lciIndexType.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 8, 0);
			lciIndexType.Size = new System.Drawing.Size(239, 28);
			lciIndexType.Text = "Index T&ype:";
			lciIndexType.TextSize = new System.Drawing.Size(59, 13);
			//
			// SqlHashPrimaryKeyView
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(lcMain);
			Name = "SqlHashPrimaryKeyView";
			Size = new System.Drawing.Size(479, 508);
			((ISupportInitialize)lcMain).EndInit();
			lcMain.ResumeLayout(false);
			((ISupportInitialize)cbIndexType.Properties).EndInit();
			((ISupportInitialize)cbIndexType).EndInit();
			((ISupportInitialize)edDescription.Properties).EndInit();
			((ISupportInitialize)edDescription).EndInit();
			((ISupportInitialize)edName.Properties).EndInit();
			((ISupportInitialize)edName).EndInit();
			((ISupportInitialize)lcgRoot).EndInit();
			((ISupportInitialize)lciName).EndInit();
			((ISupportInitialize)lciDescription).EndInit();
			((ISupportInitialize)lciColumns).EndInit();
			((ISupportInitialize)lciIndexType).EndInit();
			ResumeLayout(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CaptionizeComponent()
		{
			// Runs after InitializeComponent, so these resource strings overwrite the captions set
			// there.
			lcMain.Text = SqlObjectEditorsRes.SqlHashPrimaryKeyView_lcMain_Text;
			lcgRoot.Text = SqlObjectEditorsRes.SqlHashPrimaryKeyView_lcgRoot_Text;
			lciName.Text = SqlObjectEditorsRes.SqlHashPrimaryKeyView_lciName_Text;
			lciDescription.Text = SqlObjectEditorsRes.SqlHashPrimaryKeyView_lciDescription_Text;
			lciIndexType.Text = SqlObjectEditorsRes.SqlHashPrimaryKeyView_lciIndexType_Text;
			lciColumns.Text = SqlObjectEditorsRes.SqlHashPrimaryKeyView_lciColumns_Text;
		}

		#endregion System
	}
}
