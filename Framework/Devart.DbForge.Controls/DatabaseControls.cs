using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Devart.DbForge.UI.Interfaces;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.DbForge.Controls
{
	/// <summary>
	/// A combo box of database (or schema) names, read when it first drops down, with a "&lt;Refresh...&gt;" item that reads them anew.
	/// </summary>
	public class DatabaseComboBox : ComboBoxWithActiveItem
	{
		private IDataConnectionSupport connectionSupport;

		public DatabaseComboBox()
		{
			Properties.ActiveItem = ControlsSR.ComboBoxWithActiveItemRefresh;
			Initialize += (sender, e) =>
			{
				if (ForceRefresh && !Initialized && ObjectsGetter != null)
				{
					ForceRefresh = false;
					e.Cancel = true;
					LoadItems(true);
				}
			};
		}

		/// <summary>
		/// The connection whose database names the list shows (unless <see cref="ComboBoxWithActiveItem.ObjectsGetter"/> is set otherwise).
		/// </summary>
		public IDataConnectionSupport ConnectionSupport
		{
			get { return connectionSupport; }
			set
			{
				connectionSupport = value;
				ObjectsGetter = value == null ? (Func<bool, ICollection>)null : force => value.GetDatabaseNames(force);
				Initialized = false;
			}
		}

		/// <summary>
		/// Whether an empty item heads the list.
		/// </summary>
		public bool CanBeEmpty { get; set; } = true;

		/// <summary>
		/// Whether the first load reads the names anew rather than from the connection's cache.
		/// </summary>
		public bool ForceRefresh { get; set; }

		/// <summary>
		/// Binds a property of the combo box to a property of a view model (see <see cref="Shell.Common.BindingHelper"/>).
		/// </summary>
		public void Bind(string propertyName, object dataSource, string dataMember, DataSourceUpdateMode updateMode)
		{
			Shell.Common.BindingHelper.Bind(this, propertyName, dataSource, dataMember, updateMode);
		}

		/// <summary>
		/// How the items are shown.
		/// </summary>
		public IDatabaseComboBoxPresenter Presenter { get; set; } = new DatabaseComboBoxPresenter();
	}

	/// <summary>
	/// The buttons of an object editor dialog: Update Database (OK), Script Changes (to a query or the clipboard), Cancel.
	/// </summary>
	public class DatabaseActionButtonsPanel : UserControl
	{
		private readonly ContextMenuStrip scriptMenu = new ContextMenuStrip();

		public event EventHandler ButtonOkClicked;

		public event EventHandler ButtonCancelClicked;

		public event ItemClickEventHandler ScriptChangesToQuery;

		public event ItemClickEventHandler ScriptChangesToClipboard;

		public DatabaseActionButtonsPanel()
		{
			Height = 32;
			// One row of buttons within the panel's height: a wrapped or lower row would hide a button.
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, WrapContents = false };
			ButtonCancel = new SimpleButton { Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel, AutoSize = true };
			ButtonScriptChanges = new SimpleButton { Text = DbStringsRes.ScriptChanges, AutoSize = true };
			ButtonOk = new SimpleButton { Text = GlossaryRes.OkButton, AutoSize = true, ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText };
			BarButtonItem toQuery = new BarButtonItem { Caption = DbStringsRes.ScriptChangesToQuery };
			BarButtonItem toClipboard = new BarButtonItem { Caption = DbStringsRes.ScriptChangesToClipboard };
			scriptMenu.Items.Add(toQuery.Caption, null, (sender, e) => ScriptChangesToQuery?.Invoke(this, new ItemClickEventArgs(toQuery)));
			scriptMenu.Items.Add(toClipboard.Caption, null, (sender, e) => ScriptChangesToClipboard?.Invoke(this, new ItemClickEventArgs(toClipboard)));
			ButtonScriptChanges.Click += (sender, e) => scriptMenu.Show(ButtonScriptChanges, new Point(0, ButtonScriptChanges.Height));
			ButtonOk.Click += (sender, e) => ButtonOkClicked?.Invoke(this, EventArgs.Empty);
			ButtonCancel.Click += (sender, e) => ButtonCancelClicked?.Invoke(this, EventArgs.Empty);
			panel.Controls.AddRange(new Control[] { ButtonCancel, ButtonScriptChanges, ButtonOk });
			Controls.Add(panel);
		}

		/// <summary>
		/// The size of the buttons in a row, which a dialog sized by its contents makes room for.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			Size buttons = Controls[0].GetPreferredSize(Size.Empty);
			return new Size(buttons.Width, Math.Max(buttons.Height, Height));
		}

		public SimpleButton ButtonOk { get; }

		public SimpleButton ButtonCancel { get; }

		public SimpleButton ButtonScriptChanges { get; }
	}
}
