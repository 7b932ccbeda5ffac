/*
 * Supplies the pieces of the XML index editors: a columns grid without the sort-order column, an
 * options grid limited to the seven listed WITH-clause options, and a secondary index view that
 * adds two combo boxes to the primary XML index view. The first two create an XmlIndexViewModel,
 * and the third casts its view model to one. The combo boxes are filled from the view model and
 * bound to its PrimaryXmlIndex and SecondaryIndexType properties each time binding starts.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell.Common;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ObjectViewModels;

namespace XmlIndexEditors
{
	/// <summary>
	/// The xml column of an XML index (XML indexes have no sort order).
	/// </summary>
	internal class SqlXmlIndexColumnsView : DbIndexColumnsView
	{
		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new XmlIndexViewModel();
		}

		protected override void UpdateGrid()
		{
			base.UpdateGrid();
			// The column is hidden only when the base grid has one.
			if (gridView.Columns[SortOrderColumnName] != null)
				gridView.Columns[SortOrderColumnName].VisibleIndex = -1;
		}
	}

	/// <summary>
	/// Options of an XML index: those of CREATE XML INDEX's WITH clause.
	/// </summary>
	internal class SqlXmlIndexOptionsView : SqlIndexOptionsView
	{
		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new XmlIndexViewModel();
		}

		/// <summary>
		/// Only these rows are shown; other options of the base view stay out of the grid.
		/// </summary>
		protected override List<string> GetRowsToDisplay()
		{
			return new List<string>
			{
				AutoRecomputeStatisticsPropertyName, AllowPageLocksPropertyName, AllowRowLocksPropertyName,
				MaximumDegreeOfParallelismPropertyName, FillFactorPropertyName, PadIndexPropertyName, SortInTempDbPropertyName
			};
		}
	}

	/// <summary>
	/// Editor of a secondary XML index: the primary XML index's view with the primary index it is built on and its
	/// type (PATH, VALUE, PROPERTY).
	/// </summary>
	internal class SecondaryXmlIndexView : SqlPrimaryXmlIndexView
	{
		private readonly ComboBoxEdit primaryIndexEdit = CreateComboBox();
		private readonly ComboBoxEdit secondaryTypeEdit = CreateComboBox();

		public SecondaryXmlIndexView()
		{
			// Four columns place label, combo, label, combo in one row across the top.
			TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4, Padding = new Padding(8, 8, 8, 0) };
			panel.Controls.Add(new LabelControl { Text = SqlObjectEditorsRes.SecondaryXmlIndexView_lciPrimaryXmlIndex_Text, AutoSize = true, Anchor = AnchorStyles.Left });
			panel.Controls.Add(primaryIndexEdit);
			panel.Controls.Add(new LabelControl { Text = SqlObjectEditorsRes.SecondaryXmlIndexView_lciSecondaryType_Text, AutoSize = true, Anchor = AnchorStyles.Left });
			panel.Controls.Add(secondaryTypeEdit);
			Controls.Add(panel);
		}

		private XmlIndexViewModel IndexViewModel
		{
			get { return (XmlIndexViewModel)ViewModel; }
		}

		protected override void InitializeBinding()
		{
			base.InitializeBinding();
			// Both lists are cleared on each binding so items of an earlier object don't pile up.
			primaryIndexEdit.Properties.Items.Clear();
			secondaryTypeEdit.Properties.Items.Clear();
			// Primary index names need an object, while the secondary types are added in every
			// case.
			if (IndexViewModel.DbObject != null)
				primaryIndexEdit.Properties.Items.AddRange(IndexViewModel.GetPrimaryXmlIndexNames());
			secondaryTypeEdit.Properties.Items.AddRange(IndexViewModel.GetSecondaryIndexTypes());
			// OnPropertyChanged writes a choice to the view model as soon as it is made.
			BindingHelper.Bind(primaryIndexEdit, "EditValue", IndexViewModel, "PrimaryXmlIndex", DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind(secondaryTypeEdit, "EditValue", IndexViewModel, "SecondaryIndexType", DataSourceUpdateMode.OnPropertyChanged);
		}

		private static ComboBoxEdit CreateComboBox()
		{
			ComboBoxEdit edit = new ComboBoxEdit { Width = 160 };
			// With text editing off, only listed items can be chosen.
			edit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
			return edit;
		}
	}
}
