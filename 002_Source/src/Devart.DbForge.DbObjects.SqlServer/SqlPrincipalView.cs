/*
 * Provides two SQL Server object editor views. SqlPrincipalView shows a combo box of principals
 * whose edit value is bound to the view model's Principal property. Its list always starts with a
 * "<Default>" entry and is refilled from the view model at construction, after binding, when the
 * edited object changes, when the box gains focus and when its refresh button is pressed.
 * SqlDatabaseNameView is a name view that only supplies a DatabaseFileNameViewModel.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Utils;

using Devart.DbForge.SqlServer;
using Devart.Shell;
using Devart.Shell.Common;

using DatabaseNames;

namespace Devart.DbForge.DbObjects.SqlServer
{
	public class SqlPrincipalView : DbObjectView
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraLayout.LayoutControl lcPrincipal;
		private DevExpress.XtraEditors.ImageComboBoxEdit cbPrincipal;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraLayout.LayoutControlItem lciPrincipal;

		// Methods

		public SqlPrincipalView()
		{
			this.InitializeComponent();
			this.InitResource();
			this.InitButtons();
			// Fills the list before any binding exists, so the box already holds the "<Default>"
			// entry.
			this.OnDbObjectChanged(false);
			((Control)(object)this.lcPrincipal).AutoSize = true;
			this.lcPrincipal.UseLocalBindingContext = true;
		}

		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new SqlPrincipalViewModel();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{

			this.cbPrincipal = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.lcPrincipal = new DevExpress.XtraLayout.LayoutControl();
			this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciPrincipal = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.cbPrincipal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbPrincipal.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcPrincipal)).BeginInit();
			this.lcPrincipal.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciPrincipal)).BeginInit();
			base.SuspendLayout();
			// 
			// cbPrincipal
			// 
			this.cbPrincipal.Location = new System.Drawing.Point(40, 0);
			this.cbPrincipal.Margin = new System.Windows.Forms.Padding(0);
			this.cbPrincipal.Name = "cbPrincipal";
			this.cbPrincipal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R), new DevExpress.Utils.SerializableAppearanceObject(), "", null, null, true) });
			this.cbPrincipal.Size = new System.Drawing.Size(128, 20);
			this.cbPrincipal.StyleController = this.lcPrincipal;
			this.cbPrincipal.TabIndex = 1;
			this.cbPrincipal.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbPrincipal_ButtonClick);
			this.cbPrincipal.Enter += new System.EventHandler(this.cbPrincipal_Enter);
			// 
			// lcPrincipal
			// 
			this.lcPrincipal.AllowCustomizationMenu = false;
			this.lcPrincipal.Controls.Add(this.cbPrincipal);
			this.lcPrincipal.Dock = System.Windows.Forms.DockStyle.Top;
			this.lcPrincipal.Location = new System.Drawing.Point(0, 0);
			this.lcPrincipal.Margin = new System.Windows.Forms.Padding(0);
			this.lcPrincipal.Name = "lcPrincipal";
			this.lcPrincipal.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(215, 337, 761, 569);
			this.lcPrincipal.Root = this.Root;
			this.lcPrincipal.Size = new System.Drawing.Size(168, 53);
			this.lcPrincipal.TabIndex = 1;
			// 
			// Root
			// 
			this.Root.CustomizationFormText = "Root";
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.lciPrincipal });
			this.Root.Location = new System.Drawing.Point(0, 0);
			this.Root.Name = "Root";
			this.Root.OptionsItemText.TextToControlDistance = 4;
			this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
			this.Root.Size = new System.Drawing.Size(168, 53);
			this.Root.Text = "Root";
			// 
			// lciPrincipal
			// 
			this.lciPrincipal.Control = this.cbPrincipal;
			this.lciPrincipal.CustomizationFormText = "&Owner:";
			this.lciPrincipal.Location = new System.Drawing.Point(0, 0);
			this.lciPrincipal.Name = "lciPrincipal";
			this.lciPrincipal.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
			this.lciPrincipal.Size = new System.Drawing.Size(168, 53);
			this.lciPrincipal.Text = "&Owner:";
			this.lciPrincipal.TextSize = new System.Drawing.Size(36, 13);
			this.lciPrincipal.TextToControlDistance = 4;
			// 
			// SqlPrincipalView
			// 
			base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.lcPrincipal);
			base.Name = "SqlPrincipalView";
			base.Size = new System.Drawing.Size(168, 79);
			((System.ComponentModel.ISupportInitialize)(this.cbPrincipal.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbPrincipal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcPrincipal)).EndInit();
			this.lcPrincipal.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciPrincipal)).EndInit();
			base.ResumeLayout(false);
		}

		protected override void InitializeBinding()
		{
			base.InitializeBinding();
			// OnPropertyChanged writes the selected value to Principal as soon as it changes, not
			// on validation.
			BindingHelper.Bind(this.cbPrincipal, "EditValue", this.ViewModel, "Principal", DataSourceUpdateMode.OnPropertyChanged);
			// Refills the list now that the view model behind the binding is available.
			this.OnDbObjectChanged(false);
		}

		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();
			this.OnDbObjectChanged(false);
		}

		private void OnDbObjectChanged(bool showProgress = false)
		{
			// Clearing first keeps the repeated reloads from piling up duplicate entries.
			this.cbPrincipal.Properties.Items.Clear();
			// The "<Default>" item maps to an empty string and is added before the null check, so
			// the box is never empty, even with no object loaded.
			this.cbPrincipal.Properties.Items.Add(new ImageComboBoxItem("<Default>", string.Empty));
			if (this.DbObject == null)
			{
				return;
			}
			this.cbPrincipal.Properties.Items.AddRange(this.ViewModel.GetPrincipals(showProgress).Select(principal => new ImageComboBoxItem(principal)).ToArray());
		}

		private new SqlPrincipalViewModel ViewModel
		{
			get
			{
				return (SqlPrincipalViewModel)base.ViewModel;
			}
		}

		private void InitButtons()
		{
			SetButtonImage(this.cbPrincipal, 43, null);
			SetButtonToolTip(this.cbPrincipal, ButtonPredefines.Glyph, ShellSR.RefreshCmdTooltip);
		}

		private void cbPrincipal_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			switch (e.Button.Kind)
			{
				case ButtonPredefines.Glyph:
					// The glyph button, reachable by Ctrl+R, reloads with showProgress true; the
					// drop-down arrow is not handled here.
					this.OnDbObjectChanged(true);
					break;
			}
		}

		private void cbPrincipal_Enter(object sender, System.EventArgs e)
		{
			// Reloads on every focus entry so the list matches the current object, with
			// showProgress false.
			this.OnDbObjectChanged(false);
		}

		private void InitResource()
		{
			this.Root.Text = SqlObjectEditorsRes.SqlPrincipalView_Root_Text;
			this.lciPrincipal.Text = SqlObjectEditorsRes.SqlPrincipalView_lciPrincipal_Text;
		}

	}



	public class SqlDatabaseNameView : DbObjectNameView
	{
		private System.ComponentModel.IContainer components;

		// Methods

		public SqlDatabaseNameView()
		{
			this.InitializeComponent();
		}

		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new DatabaseFileNameViewModel();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
