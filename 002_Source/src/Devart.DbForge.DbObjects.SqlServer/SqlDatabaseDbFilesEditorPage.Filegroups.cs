/*
 * Builds a database editor page with the name, principal and description views in a three-column
 * header, and a filegroups view filling the main split panel. The constructor registers all four
 * views with the base page.
 */
using System.Windows.Forms;

using DescriptionViews;

namespace Devart.DbForge.DbObjects.SqlServer {
	/// <summary>
	/// Represents SQL Database DB Filegorups editor control.
	/// </summary>
	public class SqlDatabaseFilegroupsEditorPage : MvvmEditorPage {

		public override string Id {
			get { return "PageFilegroups"; }
		}

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlDatabaseFilegroupsEditorPage" /> class.
		/// </summary>
		public SqlDatabaseFilegroupsEditorPage() {
			InitializeComponent();
			LocalizeComponent();

			// Runs after InitializeComponent, once all four views exist.
			RegisterDbObjectViews(new DbObjectView[] { nameView, principalView, descriptionView, filegroupsView });
		}

		#endregion


		#region Designer generated code

		private void InitializeComponent() {
			tlpHead = new TableLayoutPanel();
			descriptionView = new SqlObjectDescriptionView();
			principalView = new SqlPrincipalView();
			nameView = new SqlDatabaseNameView();
			filegroupsView = new SqlDatabaseFilegroupsView();
			scrMain.SuspendLayout();
			pnHeader.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)scMain).BeginInit();
			scMain.SuspendLayout();
			tlpHead.SuspendLayout();
			SuspendLayout();
			// 
			// scrMain
			// 
			scrMain.Size = new System.Drawing.Size(505, 340);
			// 
			// pnHeader
			// 
			pnHeader.AutoSize = true;
			pnHeader.Controls.Add(tlpHead);
			pnHeader.Size = new System.Drawing.Size(505, 45);
			// 
			// scMain
			// 
			scMain.Location = new System.Drawing.Point(0, 45);
			scMain.Panel1.Controls.Add(filegroupsView);
			scMain.Size = new System.Drawing.Size(505, 295);
			scMain.SplitterPosition = 253;
			// 
			// tlpHead
			// 
			tlpHead.AutoSize = true;
			tlpHead.ColumnCount = 3;
			tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			tlpHead.Controls.Add(descriptionView, 2, 0);
			tlpHead.Controls.Add(principalView, 1, 0);
			tlpHead.Controls.Add(nameView, 0, 0);
			tlpHead.Dock = DockStyle.Top;
			tlpHead.Location = new System.Drawing.Point(0, 0);
			tlpHead.Name = "tlpHead";
			tlpHead.RowCount = 1;
			tlpHead.RowStyles.Add(new RowStyle());
			tlpHead.Size = new System.Drawing.Size(505, 45);
			tlpHead.TabIndex = 0;
			// 
			// descriptionView
			// 
			descriptionView.AutoSize = true;
			descriptionView.Dock = DockStyle.Top;
			descriptionView.Location = new System.Drawing.Point(260, 8);
			descriptionView.Margin = new Padding(8, 8, 8, 0);
			descriptionView.Name = "descriptionView";
			descriptionView.Size = new System.Drawing.Size(237, 37);
			descriptionView.TabIndex = 2;
			// 
			// principalView
			// 
			principalView.AutoSize = true;
			principalView.Dock = DockStyle.Top;
			principalView.Location = new System.Drawing.Point(134, 8);
			principalView.Margin = new Padding(8, 8, 0, 0);
			principalView.Name = "principalView";
			principalView.Size = new System.Drawing.Size(118, 37);
			principalView.TabIndex = 1;
			// 
			// nameView
			// 
			nameView.AutoSize = true;
			nameView.Dock = DockStyle.Top;
			nameView.Location = new System.Drawing.Point(8, 8);
			nameView.Margin = new Padding(8, 8, 0, 0);
			nameView.Name = "nameView";
			nameView.Size = new System.Drawing.Size(118, 37);
			nameView.TabIndex = 0;
			// 
			// filegroupsView
			// 
			filegroupsView.Dock = DockStyle.Fill;
			filegroupsView.Location = new System.Drawing.Point(0, 0);
			filegroupsView.Margin = new Padding(0);
			filegroupsView.Name = "filegroupsView";
			filegroupsView.Padding = new Padding(8, 8, 8, 0);
			filegroupsView.Size = new System.Drawing.Size(253, 295);
			filegroupsView.TabIndex = 0;
			// 
			// SqlDatabaseFilegroupsEditorPage
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Name = "SqlDatabaseFilegroupsEditorPage";
			Size = new System.Drawing.Size(505, 340);
			scrMain.ResumeLayout(false);
			scrMain.PerformLayout();
			pnHeader.ResumeLayout(false);
			pnHeader.PerformLayout();
			((System.ComponentModel.ISupportInitialize)scMain).EndInit();
			scMain.ResumeLayout(false);
			tlpHead.ResumeLayout(false);
			tlpHead.PerformLayout();
			ResumeLayout(false);
		}

		private void LocalizeComponent() {
		}

		#endregion


		#region Fields

		private TableLayoutPanel tlpHead;
		private SqlDatabaseNameView nameView;
		private SqlPrincipalView principalView;
		private SqlObjectDescriptionView descriptionView;
		private SqlDatabaseFilegroupsView filegroupsView;

		#endregion
	}
}
