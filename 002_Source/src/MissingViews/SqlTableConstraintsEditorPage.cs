/*
 * Lays out a table's Constraints page: name, schema and description in a header row, the
 * constraints tree in the split container's first panel and the editor of one constraint in its
 * second. Selection arrives through the event service: a selected-constraint event hands its view
 * model to the host and shows the editor panel, and a selection-lost event clears the host and
 * collapses the split. SubscribeEvents subscribes or unsubscribes both handlers together with the
 * base's.
 */
using System.Windows.Forms;
using ConstraintsViews;
using ConstraintViews;
using DescriptionViews;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using DevExpress.XtraEditors;
using SchemaViews;

namespace Devart.DbForge.DbObjects.SqlServer
{
	/// <summary>
	/// The table's "Constraints" page: the list of its keys, checks, defaults and foreign keys beside the editor of the
	/// selected one.
	/// </summary>
	public class SqlTableConstraintsEditorPage : MvvmEditorPage, IDbObjectSelectable
	{
		private readonly DbTableNameView nameView = new DbTableNameView { Dock = DockStyle.Fill, AutoSize = true, Margin = new Padding(8, 8, 0, 0) };
		private readonly SqlObjectSchemaView schemaView = new SqlObjectSchemaView { Dock = DockStyle.Fill, AutoSize = true, Margin = new Padding(8, 8, 0, 0) };
		private readonly SqlObjectDescriptionView descriptionView = new SqlObjectDescriptionView { Dock = DockStyle.Fill, AutoSize = true, Margin = new Padding(8, 8, 8, 0) };
		private readonly ConstraintsTreeView constraintsView = new ConstraintsTreeView { Dock = DockStyle.Fill, Padding = new Padding(8, 8, 0, 0) };
		private readonly MultiConstraintViewHost constraintView = new MultiConstraintViewHost { Dock = DockStyle.Fill, Padding = new Padding(0, 8, 8, 0) };

		public SqlTableConstraintsEditorPage()
		{
			// Three columns share the width 25, 25 and 50 percent; the second row holds only the
			// separator, spanning all three.
			TableLayoutPanel header = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 3, RowCount = 2 };
			header.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			header.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			header.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			header.Controls.Add(nameView, 0, 0);
			header.Controls.Add(schemaView, 1, 0);
			header.Controls.Add(descriptionView, 2, 0);
			LabelControl separator = new LabelControl { Dock = DockStyle.Top, LineVisible = true, Margin = new Padding(8, 8, 8, 0), Text = SqlObjectEditorsRes.SqlTableConstraintsEditorPage_lbSeparator_Text };
			header.Controls.Add(separator, 0, 1);
			header.SetColumnSpan(separator, 3);
			pnHeader.AutoSize = true;
			pnHeader.Controls.Add(header);
			scMain.Panel1.Controls.Add(constraintsView);
			scMain.Panel2.Controls.Add(constraintView);
			// The constraint host is left out here; it gets its view model only from the selection
			// events.
			RegisterDbObjectViews(nameView, schemaView, descriptionView, constraintsView);
			// The page opens collapsed until a constraint is chosen.
			ShowConstraintView(false);
		}

		/// <summary>
		/// Identifier of the page.
		/// </summary>
		public override string Id
		{
			get { return "Constraints"; }
		}

		/// <summary>
		/// Selection is handed to the tree, whose choice then comes back through the
		/// selected-constraint event.
		/// </summary>
		public void Select(IDbObject dbObject)
		{
			constraintsView.Select(dbObject);
		}

		protected override void SubscribeEvents(bool subscribe)
		{
			base.SubscribeEvents(subscribe);
			if (subscribe)
			{
				ServiceManager.Events.GetEvent<DbObjectEditorSelectedConstraintViewModelChanged>().Subscribe(OnConstraintChanged, DefaultEventFilter);
				ServiceManager.Events.GetEvent<DbObjectEditorConstraintSelectionLost>().Subscribe(OnConstraintSelectionLost, DefaultEventFilter);
			}
			else
			{
				ServiceManager.Events.GetEvent<DbObjectEditorSelectedConstraintViewModelChanged>().Unsubscribe(OnConstraintChanged);
				ServiceManager.Events.GetEvent<DbObjectEditorConstraintSelectionLost>().Unsubscribe(OnConstraintSelectionLost);
			}
		}

		private void OnConstraintChanged(DbConstraintViewModel constraint)
		{
			constraintView.ConstraintViewModel = constraint;
			ShowConstraintView(true);
		}

		private void OnConstraintSelectionLost(IDbObject table)
		{
			// The host is cleared before the panel collapses, so it holds no constraint that is no
			// longer selected.
			constraintView.ConstraintViewModel = null;
			ShowConstraintView(false);
		}

		private void ShowConstraintView(bool show)
		{
			scMain.Collapsed = !show;
		}
	}
}
