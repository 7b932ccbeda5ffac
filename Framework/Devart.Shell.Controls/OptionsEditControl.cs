/*
 * Shows an option group's visible options as grid rows and lets the user edit their values.
 * LoadOptionsGroup builds one OptionRow per visible option. A row stores no value of its own: its
 * Value getter and setter call back into the control, which goes through the group's controller
 * when there is one and to the group itself otherwise. A successful set, or a successful edit in a
 * special editor, refreshes the grid and raises ValueChanged. An editor controller can replace a
 * value cell's editor or turn it into a button that opens its own editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Devart.Shell.Common.OptionGroup;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// Says which editor an option gets in the options grid.
	/// </summary>
	public interface IOptionGroupEditorController
	{
		/// <summary>
		/// When this returns true, the value cell becomes a read-only button field, and clicking
		/// its button calls Edit.
		/// </summary>
		bool HasSpecialEditor(object context, IOptionGroup group, string name);

		/// <summary>
		/// Returning true makes the control raise ValueChanged with the value it reads back from
		/// the group afterwards.
		/// </summary>
		bool Edit(object context, IOptionGroup group, string name, IList<string> optionsToRefresh);

		/// <summary>
		/// A null result keeps the grid's default editor for the cell.
		/// </summary>
		RepositoryItem GetEditor(object context, IOptionGroup group, string name);
	}

	/// <summary>
	/// The options of an option group in a grid, by category, with the focused option's description below.
	/// </summary>
	public class OptionsEditControl : UserControl
	{
		/// <summary>
		/// The values are bit flags and combine, e.g. Reset | ResetAll is 3.
		/// </summary>
		[Flags]
		public enum DefaultButtons
		{
			None = 0,
			Reset = 1,
			ResetAll = 2
		}

		/// <summary>
		/// A row of the grid: one option.
		/// </summary>
		public class OptionRow
		{
			private readonly OptionsEditControl owner;

			internal OptionRow(OptionsEditControl owner, string id)
			{
				this.owner = owner;
				Id = id;
			}

			public string Id { get; }

			public string Category { get; internal set; }

			public string Name { get; internal set; }

			public string Description { get; internal set; }

			/// <summary>
			/// Every read asks the owner, so after RefreshData the grid shows the option's current
			/// value, including values the controller changed alongside another option.
			/// </summary>
			public object Value
			{
				get { return owner.GetOptionValue(Id); }
				set { owner.SetOptionValue(Id, value); }
			}
		}

		private readonly GridControl grid = new GridControl { Dock = DockStyle.Fill };
		private readonly Label description = new Label { Dock = DockStyle.Bottom, Height = 60, AutoEllipsis = true };
		private readonly List<OptionRow> rows = new List<OptionRow>();
		/// <summary>
		/// One instance serves every row that has a special editor; its text can't be typed, so the
		/// value changes only through the ellipsis button.
		/// </summary>
		private readonly RepositoryItemButtonEdit specialEditor = new RepositoryItemButtonEdit { TextEditStyle = TextEditStyles.DisableTextEditor };
		/// <summary>
		/// Passed as the first argument to every controller call; set by LoadOptionsGroup.
		/// </summary>
		private object context;

		public event EventHandler<OptionsEditGrid.SelectedItemChangedEventArgs> ValueChanged;

		public OptionsEditControl()
		{
			GridView = new GridView();
			grid.MainView = GridView;
			// The field names must match OptionRow's property names, because the grid binds the
			// columns to them.
			foreach (string field in new[] { "Category", "Name", "Value" })
				GridView.Columns.Add(new GridColumn { FieldName = field, Caption = field, Visible = true });
			GridView.Columns.Add(new GridColumn { FieldName = "Id", Visible = false });
			GridView.Columns["Category"].OptionsColumn.AllowEdit = false;
			GridView.Columns["Name"].OptionsColumn.AllowEdit = false;
			GridView.FocusedRowChanged += (sender, e) => description.Text = FocusedRow?.Description;
			GridView.CustomRowCellEdit += OnCustomRowCellEdit;
			specialEditor.Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis));
			specialEditor.ButtonClick += OnSpecialEditorButtonClick;
			Controls.Add(grid);
			Controls.Add(description);
		}

		[Browsable(false)]
		public GridView GridView { get; }

		[Browsable(false)]
		public IOptionGroup OptionGroup { get; private set; }

		public int DescriptionHeight
		{
			get { return description.Height; }
			set { description.Height = value; }
		}

		public bool ShowDescription
		{
			get { return description.Visible; }
			set { description.Visible = value; }
		}

		public bool EnableDefaultButtons { get; set; }

		public bool HideSingleCategory { get; set; }

		public string OptionsId { get; set; }

		public DefaultButtons VisibleButtons { get; set; }

		public ImageList ImageList { get; set; }

		/// <summary>
		/// Negative handles (group rows) and handles past the list give null.
		/// </summary>
		private OptionRow FocusedRow => GridView.FocusedRowHandle >= 0 && GridView.FocusedRowHandle < rows.Count ? GridView.GetRow(GridView.FocusedRowHandle) as OptionRow : null;

		/// <summary>
		/// Looked up from the group's type on each use, and null while no group is loaded.
		/// </summary>
		private IOptionGroupController Controller => OptionGroup == null ? null : OptionGroupInfo.FromType(OptionGroup.GetType()).Controller;

		private IOptionGroupEditorController EditorController => Controller as IOptionGroupEditorController;

		/// <summary>
		/// Shows the options of <paramref name="group"/> that its controller says are visible.
		/// </summary>
		public void LoadOptionsGroup(IOptionGroup group, object context)
		{
			OptionGroup = group;
			this.context = context;
			rows.Clear();
			OptionGroupInfo info = group == null ? null : OptionGroupInfo.FromType(group.GetType());
			IOptionGroupController controller = Controller;
			if (group != null)
				foreach (string name in group.OptionNames)
				{
					// With no controller, every option is shown.
					if (controller != null && !controller.IsVisible(context, group, name))
						continue;
					string category = info.GetCategory(name);
					// The category's caption is used when the group info has a category of that
					// name; otherwise the raw category name is shown. The display text falls back
					// to the option name.
					rows.Add(new OptionRow(this, name)
					{
						Category = info.Categories.FirstOrDefault(c => c.Name == category)?.Caption ?? category,
						Name = controller?.GetDisplayText(context, group, name) ?? name,
						Description = controller?.GetDescription(context, group, name)
					});
				}
			// For example, with HideSingleCategory set and every row in one category,
			// Distinct().Count() is 1 and the column is hidden. An empty group also hides it,
			// since 0 is not greater than 1.
			GridView.Columns["Category"].Visible = !HideSingleCategory || rows.Select(r => r.Category).Distinct().Count() > 1;
			// Clearing first makes the next line a real change, although rows is the same list
			// object as before.
			grid.DataSource = null;
			grid.DataSource = rows;
			description.Text = FocusedRow?.Description;
		}

		private object GetOptionValue(string id)
		{
			IOptionGroupController controller = Controller;
			// Without a controller, OptionGroup must be non-null here.
			return controller != null ? controller.GetValue(context, OptionGroup, id) : OptionGroup.GetValue(id);
		}

		private void SetOptionValue(string id, object value)
		{
			IOptionGroupController controller = Controller;
			List<string> optionsToRefresh = new List<string>();
			// The controller can veto the change: if either OnValueChanging or SetValue returns
			// false, the grid is not refreshed and no event is raised.
			if (controller == null)
				OptionGroup.SetValue(id, value);
			else if (!controller.OnValueChanging(context, OptionGroup, id, value, optionsToRefresh) || !controller.SetValue(context, OptionGroup, id, value, optionsToRefresh))
				return;
			OnValueChanged(id, value);
		}

		private void OnValueChanged(string id, object value)
		{
			GridView.RefreshData();
			ValueChanged?.Invoke(this, new OptionsEditGrid.SelectedItemChangedEventArgs(id, value));
		}

		/// <summary>
		/// A value cell gets the editor its option's controller gives, or a button to the option's special editor.
		/// </summary>
		private void OnCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			IOptionGroupEditorController controller = EditorController;
			// Only data rows of the Value column are handled; every other cell keeps its editor.
			if (controller == null || e.Column.FieldName != "Value" || e.RowHandle < 0 || e.RowHandle >= rows.Count)
				return;
			string id = ((OptionRow)GridView.GetRow(e.RowHandle)).Id;
			// A special editor takes precedence over the one GetEditor gives.
			e.RepositoryItem = controller.HasSpecialEditor(context, OptionGroup, id) ? specialEditor : controller.GetEditor(context, OptionGroup, id) ?? e.RepositoryItem;
		}

		private void OnSpecialEditorButtonClick(object sender, ButtonPressedEventArgs e)
		{
			string id = FocusedRow.Id;
			// The value is read back from the group after Edit, not taken from the cell.
			if (EditorController.Edit(context, OptionGroup, id, new List<string>()))
				OnValueChanged(id, GetOptionValue(id));
		}
	}
}

namespace Devart.Shell.Controls.OptionsEditGrid
{
	public class SelectedItemChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The name passed in is the option's Id, not its display text.
		/// </summary>
		public SelectedItemChangedEventArgs(string name, object value)
		{
			Name = name;
			Value = value;
		}

		/// <summary>
		/// The name of the option whose value changed.
		/// </summary>
		public string Name { get; }

		public object Value { get; }
	}
}
