/*
 * Edits the autogrowth and maximum-size settings of one SqlDbFile in a modal dialog. The caller
 * passes the file through SetDbFile before the dialog is shown. OnLoad then copies the file's
 * values into the controls. OnClosing writes them back only when the dialog ends with OK, then
 * publishes the file through a DbFileRenamedSenderEvent. The _firstTime flag keeps the
 * checked-changed handlers idle while InitializeData sets controls from code.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Devart.Shell;
using Devart.Shell.Controls;

using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.DbForge.Utils;

using DbFileRenameEvents;



namespace AutoGrowthEditors
{
	/// <summary>
	/// Represents SQL DB File AutoGrowth Options editor form.
	/// </summary>
	internal class AutoGrowthOptionsDialog : SizeableDialog
	{ 
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="AutoGrowthOptionsDialog"/> class.
		/// </summary>
		public AutoGrowthOptionsDialog()
		{
			InitializeComponent();
			LocalizeComponent();

			// Stays true until InitializeData finishes, so the handlers ignore the checked changes
			// it makes.
			_firstTime = true;
            HelpKeyword = DbHelpKeywords.SqlDbFileAutoGrowthOptionsEditorForm;
        }

		#endregion

		
		#region Protected methods

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			InitializeData();

			_firstTime = false;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			// Cancel or any other non-OK close leaves the file untouched.
			if (this.DialogResult != DialogResult.OK)
				return;

			// FileStream files only get a maximum size. A limited size is stored as megabytes
			// times 1024 (100 MB gives 102400), and unlimited is stored as -1.
			if (_dbFile.FileType == DbFileType.FileStream)
				_dbFile.MaxSize = Convert.ToInt64(rbLimited.Checked? udFileSizeInMbytes.Value*1024 : -1);
			else if (chkEnableAutoGrowth.Checked)
			{
				// Percent growth is stored as entered, while megabyte growth is multiplied by
				// 1024, so 1 MB becomes 1024.
				_dbFile.Growth = Convert.ToInt64(rbInPercent.Checked? udGrowthInPercent.Value : udGrowthInMbytes.Value * 1024);
				_dbFile.IsPercentGrowth = rbInPercent.Checked;
				_dbFile.MaxSize = Convert.ToInt64(rbLimited.Checked? udFileSizeInMbytes.Value * 1024 : -1);
			}
			else
				_dbFile.Growth = 0;

			// Published after every OK close, including when autogrowth was turned off, which only
			// sets Growth to 0 and leaves MaxSize as it was.
			ServiceManager.Events.GetEvent<DbFileRenamedSenderEvent>().Publish(this, _dbFile);
		}

		#endregion
		
		#region Public  methods

		/// <summary>
		/// Sets the database file.
		/// </summary>
		/// <param name="dbFile">The database file.</param>
		public void SetDbFile(SqlDbFile dbFile)
		{
			// Must be called before the dialog loads, since InitializeData and OnClosing read
			// _dbFile without a null check.
			_dbFile = dbFile;
		}

		#endregion

		#region Private methods

		private void InitializeData()
		{
			if (_dbFile.FileType == DbFileType.FileStream)
			{
				chkEnableAutoGrowth.Visible = gbFileGrowth.Visible = false;
				// Shrinks the form by the gap the hidden controls took (128 - 8 = 120 pixels with
				// the designer layout) and moves the size group up into it.
				Height -= gbMaximumFileSize.Top - chkEnableAutoGrowth.Top;
				gbMaximumFileSize.Top = chkEnableAutoGrowth.Top;
				Text = MsSqlSR.AutoGrowthFormText_Filestream;
			}
			else if (!_dbFile.IsAutogrowthEnabled)
			{
				// With autogrowth off, both groups start disabled until the user ticks the
				// checkbox.
				gbFileGrowth.Enabled = gbMaximumFileSize.Enabled = chkEnableAutoGrowth.Checked = false;
			}
			else
			{
				udGrowthInPercent.Enabled = rbInPercent.Checked = _dbFile.IsPercentGrowth;
				udGrowthInMbytes.Enabled = rbInMbytes.Checked = !_dbFile.IsPercentGrowth;
				
				// Only the spinner matching the stored mode is filled, and megabyte growth passes
				// through SqlDbFile.RoundToMb first.
				if (udGrowthInPercent.Enabled)
					udGrowthInPercent.Value = _dbFile.Growth;
				else
					udGrowthInMbytes.Value = SqlDbFile.RoundToMb(_dbFile.Growth);
				
			}

			// A MaxSize of -1 selects Unlimited and disables the size spinner, while any other
			// value selects Limited.
			udFileSizeInMbytes.Enabled = rbLimited.Checked = !(rbUnlimited.Checked = _dbFile.MaxSize.Equals(-1));

			if (udFileSizeInMbytes.Enabled)
				udFileSizeInMbytes.Value = SqlDbFile.RoundToMb(_dbFile.MaxSize);

			// Fixes the height at its current value while letting the width grow up to the system
			// maximum.
			MinimumSize = new System.Drawing.Size(Width, Height);
			MaximumSize = new System.Drawing.Size(System.Windows.Forms.SystemInformation.MaxWindowTrackSize.Width, Height);

		}

		#endregion

		#region Designer generated code

		private void InitializeComponent()
		{
			chkEnableAutoGrowth = new CheckEdit();
			gbFileGrowth = new GroupControl();
			rbInPercent = new CheckEdit();
			udGrowthInPercent = new SpinEdit();
			rbInMbytes = new CheckEdit();
			udGrowthInMbytes = new SpinEdit();
			gbMaximumFileSize = new GroupControl();
			rbLimited = new CheckEdit();
			udFileSizeInMbytes = new SpinEdit();
			rbUnlimited = new CheckEdit();
			CancelButton = new SimpleButton();
			OkButton = new SimpleButton();
			SuspendLayout();
			// 
			// chkEnableAutoGrowth
			// 
			chkEnableAutoGrowth.Checked = true;
			chkEnableAutoGrowth.Location = new System.Drawing.Point(8, 8);
			chkEnableAutoGrowth.Name = "chkEnableAutoGrowth";
			chkEnableAutoGrowth.Properties.AutoWidth = true;
			chkEnableAutoGrowth.TabIndex = 0;
			chkEnableAutoGrowth.Text = "Enable &Autogrowth";
			chkEnableAutoGrowth.CheckedChanged += new EventHandler(chkEnableAutoGrowth_CheckedChanged);
			// 
			// rbInPercent
			// 
			rbInPercent.Checked = false;
			rbInPercent.Location = new System.Drawing.Point(8, 28);
			rbInPercent.Name = "rbInPercent";
			rbInPercent.Properties.AutoWidth = true;
			rbInPercent.Properties.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
			rbInPercent.Properties.RadioGroupIndex = 0;
			rbInPercent.TabIndex = 0;
			rbInPercent.Text = "In &Percent";
			rbInPercent.CheckedChanged += new EventHandler(rbInPercent_CheckedChanged);
			// 
			// udGrowthInPercent
			// 
			udGrowthInPercent.Anchor = AnchorStyles.Right;
			udGrowthInPercent.Enabled = false;
			udGrowthInPercent.Location = new System.Drawing.Point(228, 28);
			udGrowthInPercent.Name = "udGrowthInPercent";
			udGrowthInPercent.Properties.Mask.EditMask = "#########0";
			udGrowthInPercent.Properties.MaxValue = int.MaxValue;
			udGrowthInPercent.Properties.MinValue = 1;
			udGrowthInPercent.Size = new System.Drawing.Size(85, 20);
			udGrowthInPercent.TabIndex = 1;
			udGrowthInPercent.Value = 10;
			// 
			// rbInMbytes
			// 
			rbInMbytes.Checked = true;
			rbInMbytes.Location = new System.Drawing.Point(8, 56);
			rbInMbytes.Name = "rbInMbytes";
			rbInMbytes.Properties.AutoWidth = true;
			rbInMbytes.Properties.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
			rbInMbytes.Properties.RadioGroupIndex = 0;
			rbInMbytes.TabIndex = 2;
			rbInMbytes.Text = "In &Megabytes";
			// 
			// udGrowthInMbytes
			// 
			udGrowthInMbytes.Anchor = AnchorStyles.Right;
			udGrowthInMbytes.Enabled = true;
			udGrowthInMbytes.Location = new System.Drawing.Point(228, 56);
			udGrowthInMbytes.Name = "udGrowthInMbytes";
			udGrowthInMbytes.Properties.Mask.EditMask = "######0";
			udGrowthInMbytes.Properties.MaxValue = 1048576;
			udGrowthInMbytes.Properties.MinValue = 1;
			udGrowthInMbytes.Size = new System.Drawing.Size(85, 20);
			udGrowthInMbytes.TabIndex = 3;
			udGrowthInMbytes.Value = 1;
			// 
			// gbFileGrowth
			// 
			gbFileGrowth.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gbFileGrowth.Enabled = true;
			gbFileGrowth.Location = new System.Drawing.Point(8, 36);
			gbFileGrowth.Name = "gbFileGrowth";
			gbFileGrowth.Size = new System.Drawing.Size(321, 84);
			gbFileGrowth.TabIndex = 1;
			gbFileGrowth.Text = "File Growth";
			gbFileGrowth.Controls.AddRange(new Control[] { rbInPercent, udGrowthInPercent, rbInMbytes, udGrowthInMbytes });
			// 
			// rbLimited
			// 
			rbLimited.Checked = false;
			rbLimited.Location = new System.Drawing.Point(8, 28);
			rbLimited.Name = "rbLimited";
			rbLimited.Properties.AutoWidth = true;
			rbLimited.Properties.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
			rbLimited.Properties.RadioGroupIndex = 1;
			rbLimited.TabIndex = 0;
			rbLimited.Text = "&Limited to (MB)";
			// 
			// udFileSizeInMbytes
			// 
			udFileSizeInMbytes.Anchor = AnchorStyles.Right;
			udFileSizeInMbytes.Enabled = false;
			udFileSizeInMbytes.Location = new System.Drawing.Point(228, 28);
			udFileSizeInMbytes.Name = "udFileSizeInMbytes";
			udFileSizeInMbytes.Properties.Mask.EditMask = "######0";
			udFileSizeInMbytes.Properties.MaxValue = 2097152;
			udFileSizeInMbytes.Properties.MinValue = 1;
			udFileSizeInMbytes.Size = new System.Drawing.Size(85, 20);
			udFileSizeInMbytes.TabIndex = 1;
			udFileSizeInMbytes.Value = 100;
			// 
			// rbUnlimited
			// 
			rbUnlimited.Checked = true;
			rbUnlimited.Location = new System.Drawing.Point(8, 56);
			rbUnlimited.Name = "rbUnlimited";
			rbUnlimited.Properties.AutoWidth = true;
			rbUnlimited.Properties.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
			rbUnlimited.Properties.RadioGroupIndex = 1;
			rbUnlimited.TabIndex = 2;
			rbUnlimited.Text = "&Unlimited";
			rbUnlimited.CheckedChanged += new EventHandler(rbUnlimited_CheckedChanged);
			// 
			// gbMaximumFileSize
			// 
			gbMaximumFileSize.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gbMaximumFileSize.Enabled = true;
			gbMaximumFileSize.Location = new System.Drawing.Point(8, 128);
			gbMaximumFileSize.Name = "gbMaximumFileSize";
			gbMaximumFileSize.Size = new System.Drawing.Size(321, 84);
			gbMaximumFileSize.TabIndex = 2;
			gbMaximumFileSize.Text = "Maximum File Size";
			gbMaximumFileSize.Controls.AddRange(new Control[] { rbLimited, udFileSizeInMbytes, rbUnlimited });
			// 
			// btCancel
			// 
			CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			CancelButton.CausesValidation = false;
			CancelButton.DialogResult = DialogResult.Cancel;
			CancelButton.Location = new System.Drawing.Point(254, 220);
			CancelButton.Name = "btCancel";
			CancelButton.Size = new System.Drawing.Size(75, 25);
			CancelButton.TabIndex = 101;
			CancelButton.Text = "&Cancel";
			// 
			// btOk
			// 
			OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			OkButton.DialogResult = DialogResult.OK;
			OkButton.Location = new System.Drawing.Point(171, 220);
			OkButton.Name = "btOk";
			OkButton.Size = new System.Drawing.Size(75, 25);
			OkButton.TabIndex = 100;
			OkButton.Text = "&OK";
			// 
			// form
			// 
			ClientSize = new System.Drawing.Size(337, 253);
			Controls.AddRange(new Control[] { chkEnableAutoGrowth, gbFileGrowth, gbMaximumFileSize, OkButton, CancelButton });
			Name = "SqlDbFileAutoGrowthOptionsEditorForm";
			Text = "Change Autogrowth";
			ResumeLayout(false);
			PerformLayout();
		}

		private void LocalizeComponent()
		{
			chkEnableAutoGrowth.Text = SqlObjectEditorsRes.SqlDbFileAutoGrowthOptionsEditorForm_chkEnableAutoGrowth_Text;
			rbInPercent.Text = SqlObjectEditorsRes.SqlDbFileAutoGrowthOptionsEditorForm_rbInPercent_Text;
			rbInMbytes.Text = SqlObjectEditorsRes.SqlDbFileAutoGrowthOptionsEditorForm_rbInMbytes_Text;
			gbFileGrowth.Text = SqlObjectEditorsRes.SqlDbFileAutoGrowthOptionsEditorForm_gbFileGrowth_Text;
			rbLimited.Text = SqlObjectEditorsRes.SqlDbFileAutoGrowthOptionsEditorForm_rbLimited_Text;
			rbUnlimited.Text = SqlObjectEditorsRes.SqlDbFileAutoGrowthOptionsEditorForm_rbUnlimited_Text;
			gbMaximumFileSize.Text = SqlObjectEditorsRes.SqlDbFileAutoGrowthOptionsEditorForm_gbMaximumFileSize_Text;
			Text = SqlObjectEditorsRes.SqlDbFileAutoGrowthOptionsEditorForm_this_Text;
			CancelButton.Text = SqlObjectEditorsRes.SqlDbFileAutoGrowthOptionsEditorForm_btCancel_Text;
			OkButton.Text = SqlObjectEditorsRes.SqlDbFileAutoGrowthOptionsEditorForm_btOk_Text;
		}

		#endregion

		#region Event handlers

		private void chkEnableAutoGrowth_CheckedChanged(object sender, EventArgs e)
		{
			if(_firstTime)
				return;

			gbFileGrowth.Enabled = gbMaximumFileSize.Enabled = chkEnableAutoGrowth.Checked;
		}

		/// <summary>
		/// Both growth radios share RadioGroupIndex 0, so this single handler keeps exactly one
		/// growth spinner enabled.
		/// </summary>
		private void rbInPercent_CheckedChanged(object sender, EventArgs e)
		{
			if(_firstTime)
				return;

			udGrowthInPercent.Enabled = rbInPercent.Checked;
			udGrowthInMbytes.Enabled = !rbInPercent.Checked;
		}

		private void rbUnlimited_CheckedChanged(object sender, EventArgs e)
		{
			if(_firstTime)
				return;

			// Limited has no handler of its own, so its group partner Unlimited drives the
			// spinner.
			udFileSizeInMbytes.Enabled = !rbUnlimited.Checked;
		}

		#endregion

		#region Private fields

		private bool _firstTime;
		private SqlDbFile _dbFile;

		private CheckEdit chkEnableAutoGrowth;
		private GroupControl gbFileGrowth;
		private CheckEdit rbInPercent;
		private SpinEdit udGrowthInPercent;
		private CheckEdit rbInMbytes;
		private SpinEdit udGrowthInMbytes;
		private GroupControl gbMaximumFileSize;
		private CheckEdit rbLimited;
		private SpinEdit udFileSizeInMbytes;
		private CheckEdit rbUnlimited;
		protected new SimpleButton CancelButton;
		protected SimpleButton OkButton;

		#endregion
	}
}
