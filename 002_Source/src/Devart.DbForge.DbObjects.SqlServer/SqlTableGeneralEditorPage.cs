/*
 * Builds the SQL Server table editor's general page. It registers the name, schema, description,
 * type, durability and columns views with the base page, and gives the column detail view the
 * pending view model on each timer tick. The columns grid shows its comment column while the split
 * panel is collapsed. The durability view is shown only when the server reports memory-optimized
 * data support.
 */
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using DevExpress.XtraEditors;

namespace Devart.DbForge.DbObjects.SqlServer
{
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public partial class SqlTableGeneralEditorPage : DbTableGeneralEditorPage, IDbObjectSelectable
	{
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public SqlTableGeneralEditorPage()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because it sets text on a label that
			// InitializeComponent creates.
			LoadResources();

			this.RegisterDbObjectViews(tableNameView, schemaView, descriptionView, tableTypeView, durabilityView, columnsView);
		}

		public void Select(IDbObject dbObject)
		{
			((IDbObjectSelectable)columnsView).Select(dbObject);
		}

		protected override void OnTimerTick()
		{
			base.OnTimerTick();
			// columnView is not among the registered views, so it gets its view model here
			// instead.
			this.columnView.ViewModel = this.PendingViewModel;
		}

		protected override void LoadToControlsInternal(DbObject localObject)
		{
			base.LoadToControlsInternal(localObject);
			// Sets the initial state at load; OnPanelExpandChanged keeps it in step after that.
			this.columnsView.CommentColumnVisible = this.scMain.Collapsed;
			durabilityView.Visible = LocalObject.ServerInformation.IsPropertySupported("SupportsMemoryOptimizedData");
		}

		protected override void OnPanelExpandChanged(SplitGroupPanelCollapsedEventArgs e)
		{
			base.OnPanelExpandChanged(e);
			this.columnsView.CommentColumnVisible = e.Collapsed;
		}

		protected override void UpdateAutoScrollMinSize()
		{
			base.UpdateAutoScrollMinSize();
			this.scrMain.AutoScrollMinSize = MvvmEditorPage.GetScaledSize(500, 200);
			// Only the scaled width changes; the height the base call set is kept.
			this.scMain.Panel1.AutoScrollMinSize = MvvmEditorPage.GetScaledSize(285, this.scMain.Panel1.AutoScrollMinSize.Height);
			this.scMain.Panel2.AutoScrollMinSize = MvvmEditorPage.GetScaledSize(260, this.scMain.Panel2.AutoScrollMinSize.Height);
		}

		private void LoadResources()
		{
			this.lbSeparatorLeft.Text = SqlObjectEditorsRes.SqlTableGeneralEditorPage_lbSeparatorLeft_Text;
		}
	}
}
