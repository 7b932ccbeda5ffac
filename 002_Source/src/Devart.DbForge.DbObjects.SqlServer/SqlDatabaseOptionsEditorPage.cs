using Devart.Shell.Common.OptionGroup;


namespace Devart.DbForge.DbObjects.SqlServer
{
#region Import

	using System.ComponentModel;
	using System.Windows.Forms;

	using Devart.DbForge.DbObjects;
	using Devart.DbForge.DbObjectModels.SqlServer;
	using Devart.Shell;
    using Devart.Shell.Controls;

#endregion

	/// <summary>
	/// Provides a page for editing SQL Server database options.
	/// </summary>
	/// <seealso><see cref="SqlDatabaseGeneralEditorPage"/></seealso>
	public partial class SqlDatabaseOptionsEditorPage : MvvmEditorPage
	{
		#region Constructor

		/// <summary>
		/// Initializes an instance of the <see cref="SqlDatabaseOptionsEditorPage"/> class.
		/// </summary>
		public SqlDatabaseOptionsEditorPage()
		{
			this.InitializeComponent();
            this.InitializeControls();

            // Subscribed after InitializeComponent because gcOptions only exists once it has run.
            this.gcOptions.GridView.ShowingEditor += new CancelEventHandler(this.optionsList_ShowingInplaceEditor);
            // The options grid is not a registered view; it is filled in LoadToControlsInternal
            // instead.
            this.RegisterDbObjectViews(new DbObjectView[] { this.nameView, this.principalView, this.descriptionView });
		}

		#endregion

		#region Base class overloads

		/// <summary>
		/// Gets the unique identifier of the page.
		/// </summary>
		public override string Id
		{
			get 
			{
				return "PageOptions";
			}
		}

        /// <summary>
        /// Override this method to load the <paramref name="localObject"/> into the control elements.
        /// </summary>
        protected override void LoadToControlsInternal(Devart.DbForge.DbObjects.DbObject localObject)
        {
            base.LoadToControlsInternal(localObject);

            // The cast requires a SqlDatabase; any other object type throws InvalidCastException.
            SqlDatabaseOptionGroup optionGroup = new SqlDatabaseOptionGroup((SqlDatabase)localObject);
            this.gcOptions.LoadOptionsGroup(optionGroup, null);
        }

		#endregion

		#region Events handling

        private void optionsList_ShowingInplaceEditor(object sender, CancelEventArgs e)
        {
            IOptionGroupController groupController = OptionGroupInfo.FromType(this.gcOptions.OptionGroup.GetType()).Controller;
            string id = (string)this.gcOptions.GridView.GetRowCellValue(this.gcOptions.GridView.FocusedRowHandle, "Id");
            // The ServiceBrokerInstance row skips the controller check, so its editor is never
            // cancelled here.
            if (id == "ServiceBrokerInstance")
                return;
            // Cancels the in-place editor whenever the controller of the loaded group's runtime
            // type reports the focused option as disabled.
            e.Cancel = !groupController.IsEnabled(null, this.gcOptions.OptionGroup, id);
        }

        /// <summary>
        /// Marks the database object as changed when an option value changes.
        /// </summary>
        private void gcOptions_ValueChanged(object sender, Devart.Shell.Controls.OptionsEditGrid.SelectedItemChangedEventArgs e)
        {
            base.OnDbObjectChanged();
        }
		#endregion

	}
}
