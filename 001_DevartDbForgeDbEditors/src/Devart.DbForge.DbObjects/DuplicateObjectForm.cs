/*
 * Shows a dialog that copies a database object under a new name into a chosen database, and can
 * also copy a table's rows. Duplicate fills the form from the source object and shows it modally.
 * OK builds the copy once through CreateDuplicatedObject, checks that it does not already exist,
 * runs its DDL on a locked connection and registers it. The script buttons only produce the
 * formatted DDL and create nothing. Editing the name, database or schema drops the cached copy so
 * it is rebuilt from the new inputs, and a data copy runs an INSERT ... SELECT on a
 * BackgroundWorker whose completion closes the dialog.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using Devart.Shell.Common;
using Devart.Shell.Common.Utils;
using Devart.DbForge.Utils;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.DbForge;
using Devart.DbForge.Controls;
using Devart.DbForge.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;

#endregion

namespace Devart.DbForge.DbObjects
{
	public class DuplicateObjectForm : SizeableDialog, IDbObjectDuplicateForm
	{
		/// <summary>
		/// Source object being duplicated; set by InitializeForm before the dialog is shown and
		/// read by every later step.
		/// </summary>
		protected DbObject dbObject;
		/// <summary>
		/// Guards the lazy fill of the database list so the server is asked for names at most once
		/// per Initialize.
		/// </summary>
		bool isDbsNamesLoaded = false;
		#region Controls
		private LabelControl lbDatabase;
		private IContainer components;
		private TableLayoutPanel tlpMain;
		private TableLayoutPanel tlpTop;
		private LabelControl lbName;
		protected ComboBoxEdit cbDatabase;
		protected ComboBoxEdit cbSchema;
		private TextEdit edName;
		protected CheckEdit chkCopyData;
		protected LabelControl lbSchema;
		private DatabaseActionButtonsPanel pnButtons;
		#endregion

		/// <summary>
		/// Runs the row copy off the UI thread; it stays non-null after a run so ExecuteSQL and
		/// Cancel can check IsBusy.
		/// </summary>
		private BackgroundWorker dataCopyWorker;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DuplicateObjectForm()
		{
			InitializeComponent();
			InitializeResources();
		}

		protected override string HelpKeyword
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return DbHelpKeywords.DuplicateObjectForm;
			}
		}

		/// <summary>
		/// Cached duplicate built from the current inputs; null means it must be rebuilt before DDL
		/// is produced or executed.
		/// </summary>
		private DbObject newObject = null;
		protected DbObject NewObject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return newObject;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				newObject = value;
			}
		}

		/// <summary>
		/// Returns the copy only when the dialog closed with OK and its DDL was actually executed.
		/// The script-to-query path also closes with OK, but the object there still has
		/// IsNotCreated set, so null is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDbObject Duplicate(IDbObject dbObject)
		{
			InitializeForm(dbObject);
			if ( (ShowDialog(ServiceManager.MainWindow) == DialogResult.OK) && (!NewObject.IsNotCreated) )
			{
				return NewObject;
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void InitializeForm(IDbObject dbObject)
		{
			// The cast assumes the caller passes a DbObject; Initialize relies on its connection
			// and owner.
			this.dbObject = (DbObject)dbObject;
			this.Initialize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void SetSchemaForObject(DbObject dbObj)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetForm()
		{
			// Dropping the cached copy forces CreateDuplicatedObject to rebuild it with the edited
			// name or database.
			newObject = null;
			this.ValidateForm();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize()
		{
			ISchemaObjectNameConverter converter = ServiceManager.GetContainer(dbObject.ConnectionSupport.Provider).Resolve<ISchemaObjectNameConverter>();

			// Appends the connection name to the caption, e.g. "Duplicate Object - [conn1]".
			this.Text += " - [" + dbObject.ConnectionSupport.DataConnection.Name + "]";
			// Default new name is the source name, an underscore and "copy" passed through the
			// provider's name converter, so the suffix follows that provider's naming style.
			edName.Text = dbObject.Name + "_" + converter.Validate("copy", ValidateOptions.Style | ValidateOptions.UseReservedWords);
			cbDatabase.Properties.Items.Clear();
			cbDatabase.Text = dbObject.Owner;
			// The database list is cleared above and only refilled on the next drop-down, so a
			// reused form does not show stale names.
			isDbsNamesLoaded = false;
			if (dbObject is DbTable)
			{
				chkCopyData.Enabled = true;
			}
			else
			{
				// Only tables have rows to copy, so the option is unchecked and locked for every
				// other object type.
				chkCopyData.Enabled = chkCopyData.Checked = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual string GetDdlText()
		{
			return this.GetObjectDdlText();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private String GetDdlTextReal()
		{
			// Ensures the cached copy exists before the virtual GetDdlText reads it.
			this.CreateDuplicatedObject();
			string ddl = this.GetDdlText();
			// The raw DDL is passed through the provider's SQL formatter before it goes to a query
			// window or the clipboard.
			ddl = IocContainerExtensions.ResolveDbLanguage(ServiceManager.GetContainer(dbObject.ConnectionSupport.Provider)).Formatter.FormatText(ddl);
			return ddl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateDuplicatedObject()
		{
			// Reuses the copy built earlier; ResetForm clears it whenever an input changes.
			if (newObject != null)
				return;

			ServiceManager.Wait.Start();
			try
			{
				// The source is described before Duplicate so the copy is built from its full
				// definition.
				dbObject.Describe(false);
				newObject = dbObject.Duplicate(cbDatabase.Text, edName.Text);
				// Marks the copy as existing only in memory; ExecuteSQL clears the flag after the
				// DDL succeeds.
				newObject.IsNotCreated = true;
				this.SetSchemaForObject(newObject);
			}
			finally
			{
				// The wait indicator is stopped in finally so a failed describe or duplicate does
				// not leave it running.
				ServiceManager.Wait.Stop();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual string GetObjectDdlText()
		{
			return newObject.GetDdlText();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual string GetPreInsertScript(DbObject obj)
		{
			return string.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual string GetPostInsertScript(DbObject obj)
		{
			return string.Empty;
		}

		/// <summary>
		/// Sorts the table's columns into those whose type the server lists as unusable in INSERT
		/// ... SELECT and the rest. Lists are created only when needed, so either can stay null.
		/// The method returns true only if at least one column is unusable; if the server does not
		/// expose the property, nothing is sorted and false is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static bool ProcessInsertColumns(IDbTable dbTable, ref IList<IDbColumn> disabled, ref IList<DbObject> used)
		{
			if (dbTable.ServerInformation.IsPropertySupported("SelectInsertDisabledTypes"))
			{
				string[] disabledTypes = (string[])dbTable.ServerInformation.GetProperty("SelectInsertDisabledTypes");
				foreach (IDbColumn column in dbTable.Columns)
				{
					// The flag is true when the column type is not found in the disabled list,
					// compared case-insensitively.
					bool isTypeUsed = Array.FindIndex(disabledTypes, delegate(string candidate)
						{
							return string.Compare(candidate, column.DataType.Name, StringComparison.OrdinalIgnoreCase) == 0;
						}) == -1;
					if (isTypeUsed)
					{
						if (used == null)
						{
							used = new List<DbObject>();
						}
						used.Add((DbObject)column);
					}
					else
					{
						if (disabled == null)
						{
							disabled = new List<IDbColumn>();
						}
						disabled.Add(column);
					}
				}
			}
			return disabled != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void ProcessInsertColumns(IDbTable dbTable, ref IList<IDbColumn> disabled, ref IList<DbObject> used, ref Boolean copyData)
		{
			// Asks the user what to do when some columns cannot be copied, and sets copyData to
			// false when the copy should not run.
			if (ProcessInsertColumns((IDbTable)this.dbObject, ref disabled, ref used))
			{
				string message;
				// No usable column is left. Whether the user answers Yes or No, copyData becomes
				// false; Yes only adds a warning to the output.
				if (used == null)
				{
					message = DbErrorsRes.CannotCopyData;
					if (ServiceManager.Messages.ShowMessage(this, message + Environment.NewLine + DbErrorsRes.QuestionCannotCopyData,
						Application.SafeTopLevelCaptionFormat, new string[] { GlossaryRes.YesButton, GlossaryRes.NoButton }, 0, 1, MessageIcon.Warning) == 1 /*NoButton*/)
					{
						copyData = false;
						return;
					}
					ServiceManager.Output.OutputString("General", GlossaryRes.Warning + ": " + message, ServiceManager.Output.ActivePane != "SqlLog");
					copyData = false;
					return;
				}

				// Joins the unusable column names, e.g. columns a and b give "a, b", for the
				// warning text.
				string args = disabled[0].Name;
				for (int i = 1; i < disabled.Count; i++)
				{
					args += ", " + disabled[i].Name;
				}
				args = string.Format(CultureInfo.CurrentCulture, DbErrorsRes.CannotCopyDataSomeColumns, args);

				if (ServiceManager.Messages.ShowMessage(this, args + Environment.NewLine + DbErrorsRes.QuestionCannotCopyDataSomeColumns,
					Application.SafeTopLevelCaptionFormat, new string[] { GlossaryRes.YesButton, GlossaryRes.NoButton }, 0, 1, MessageIcon.Warning) == 1 /*NoButton*/)
				{
					copyData = false;
					return;
				}
				// On Yes, copyData stays true and the copy later uses only the usable columns.
				ServiceManager.Output.OutputString("General", GlossaryRes.Warning + ": " + args, ServiceManager.Output.ActivePane != "SqlLog");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExecDDL(IDataConnectionSupport connection, string sql)
		{
			IDbConnectionExtension connectionLocked = null;
			try
			{
				connection.Open();
				// Locks the connection so the database switch and the script run on the same
				// session. The lock is released in finally only if it was obtained.
				connectionLocked = connection.LockIDbConnection() as IDbConnectionExtension;
				// Switches the session to the target database only when it differs, compared
				// ordinally, from the new object's owner.
				if (String.CompareOrdinal(connection.Database, newObject.Owner) != 0)
				{
					connectionLocked.ChangeDatabase(newObject.Owner);
				}
				IDbScript scriptCreate = connection.CreateScript(sql);
				scriptCreate.Connection = connectionLocked;
				QueryHelper.OutputTextToSqlLog(OutputMessageType.Information, sql, true, connection.ServerInformation);
				scriptCreate.Execute();
			}
			finally
			{
				if (connectionLocked != null)
					connection.UnlockIDbConnection(connectionLocked);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExecuteSQL(string sqlToo)
		{
			string sql = sqlToo;

			// While a row copy is still running, a second OK does nothing; a finished worker is
			// disposed before a new one is made.
			if (this.dataCopyWorker != null)
			{
				if (this.dataCopyWorker.IsBusy)
				{
					return;
				}
				else
				{
					this.dataCopyWorker.Dispose();
				}
			}

			bool copyData = this.chkCopyData.Checked;
			IList<IDbColumn> disabledColumns = null;
			IList<DbObject> usedColumns = null;

			// Column checks and prompts run before the DDL, so a refusal turns off only the row
			// copy, not the object creation.
			if (copyData)
			{
				this.ProcessInsertColumns((IDbTable)this.dbObject, ref disabledColumns, ref usedColumns, ref copyData);
			}

			IDataConnectionSupport connection = this.dbObject.ConnectionSupport;
			DbForgeUtils.AddSqlToOutput(connection, null, sql, true);
			this.ExecDDL(connection, sql);
			try
			{
				// Reads back the new object's general properties from the server; only then is it
				// marked created and added to the object manager.
				this.NewObject.PartialDescribe(true, new string[] { "General" });
				this.NewObject.IsNotCreated = false;
				connection.DbObjectManager.AddObject(this.NewObject);
				ServiceManager.Output.OutputString("General",
					string.Format(DbStringsRes.ObjectDuplicatedTo, dbObject.FullName, NewObject.FullName), ServiceManager.Output.ActivePane != "SqlLog");
				if (copyData)
				{
					this.dataCopyWorker = new BackgroundWorker();
					this.dataCopyWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.dataCopyWorker_RunWorkerCompleted);
					this.dataCopyWorker.DoWork += new DoWorkEventHandler(this.dataCopyWorker_DoWork);
					// An explicit column list is passed only when some columns were excluded; a
					// null argument makes DoWork use SELECT *.
					if (disabledColumns != null)
					{
						this.dataCopyWorker.RunWorkerAsync(usedColumns);
					}
					else
					{
						this.dataCopyWorker.RunWorkerAsync();
					}

					// During the copy, OK and scripting are disabled and Cancel becomes a hide
					// button; the completion handler closes the dialog.
					this.pnButtons.ButtonOk.Enabled = this.pnButtons.ButtonScriptChanges.Enabled = false;
					WaitControl.PlaceStandardWaitControl(this.tlpTop, Devart.DbForge.CommonServicesSR.PleaseWait);
					pnButtons.ButtonCancel.Text = DbStringsRes.DuplicateObjectForm_Hide;
				}
				else
				{
					// With no row copy, setting DialogResult closes the dialog at once.
					DialogResult = DialogResult.OK;
				}
			}
			catch (NotExistedException ex)
			{
				Tracer.WriteException(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateForm()
		{
			// OK needs both a name and a database. Scripting is also turned off while Copy data is
			// checked, because the script holds only the DDL.
			pnButtons.ButtonOk.Enabled = (edName.Text != string.Empty) && (cbDatabase.Text != string.Empty);
			pnButtons.ButtonScriptChanges.Enabled = pnButtons.ButtonOk.Enabled && !chkCopyData.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void dataCopyWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			StringBuilder script = new StringBuilder();
			script.Append(this.GetPreInsertScript(this.NewObject));
			script.AppendLine("INSERT INTO " + this.NewObject.FullName);
			IList<DbObject> used = (IList<DbObject>)e.Argument;
			if (used != null)
			{
				string columns = string.Empty;
				foreach (DbObject column in used)
				{
					columns += column.ValidName + ", ";
				}
				// Drops the trailing ", "; e.g. used columns id and name give " (id, name) SELECT
				// id, name FROM src". This relies on the list holding at least one column, which
				// ProcessInsertColumns ensures by turning the copy off otherwise.
				columns = columns.Substring(0, columns.Length - 2);
				script.AppendLine(string.Format(CultureInfo.InvariantCulture, " ({0}) SELECT {0} FROM {1}", columns, this.dbObject.FullName));
			}
			else
			{
				script.AppendLine(" SELECT * FROM " + this.dbObject.FullName);
			}
			// Provider subclasses can wrap the INSERT with statements before and after it, e.g. to
			// allow identity values; by default both are empty.
			script.Append(this.GetPostInsertScript(this.NewObject));
			IDataConnectionSupport connection = this.dbObject.ConnectionSupport;
			DbForgeUtils.AddSqlToOutput(connection, null, script.ToString(), true);
			connection.ExecuteNonQuery(script.ToString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void dataCopyWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs after DoWork ends, whether it succeeded or failed. The wait indicator is
			// removed first, so it is cleared in both cases.
			WaitControl.RemoveStandardWaitControl(this.tlpTop);
			if (e.Error != null)
			{
				ServiceManager.Messages.ShowError(this, e.Error);
				// The object was already created, but a failed row copy closes the dialog with
				// Cancel, so Duplicate returns null.
				this.DialogResult = DialogResult.Cancel;
				return;
			}

			this.DialogResult = DialogResult.OK;
		}

		#region EventHandlers

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOkButtonClick(object sender, EventArgs e)
		{
			try
			{
				this.CreateDuplicatedObject();
				// Any state other than Independent means an object with this name is already
				// present. DialogResult None keeps the dialog open so the user can change the
				// name.
				if (newObject.GetObjectState() != DbObjectState.Independent)
				{
					ServiceManager.Messages.ShowError(this, string.Format(DbErrorsRes.ObjectExists, GlossaryRes.Object, NewObject.FullName));
					DialogResult = DialogResult.None;
				}
				else
				{
					this.ExecuteSQL(GetObjectDdlText());
				}
			}
			catch (Exception ex)
			{
				ServiceManager.HandleException(this, ex);
				// Errors are reported and the dialog stays open; the cached copy is kept until an
				// input changes.
				DialogResult = DialogResult.None;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCancelButtonClick(object sender, EventArgs e)
		{
			// While rows are still copying, Cancel only hides the dialog; it closes itself when
			// the worker completes.
			if (this.dataCopyWorker != null && this.dataCopyWorker.IsBusy)
			{
				this.Hide();
			}
			else
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnScriptChangesToQuery(object sender, ItemClickEventArgs e)
		{
			try
			{
				DocumentUtils.OpenNewSqlDocument(this.GetDdlTextReal(), dbObject.ConnectionSupport);
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				ServiceManager.HandleException(null, ex);
				Tracer.WriteException(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnScriptChangesToClipboard(object sender, ItemClickEventArgs e)
		{
			MiscUtils.SetDataToClipboard(this.GetDdlTextReal(), DataFormats.Text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDatabaseQueryPopUp(object sender, CancelEventArgs e)
		{
			// The flag is set in finally, so a failed load is not retried on the next drop-down
			// until Initialize runs again.
			if (isDbsNamesLoaded)
				return;
			try
			{
				this.dbObject.ConnectionSupport.Open();
				cbDatabase.Properties.Items.AddRange(this.dbObject.ConnectionSupport.GetDatabaseNames(false));
			}
			catch (Exception ex)
			{
				ServiceManager.HandleException(this, ex);
			}
			finally
			{
				isDbsNamesLoaded = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnDatabaseChanged()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnNameTextChanged(object sender, EventArgs e)
		{
			this.ResetForm();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSchemaTextChanged(object sender, EventArgs e)
		{
			this.ResetForm();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSchemaQueryPopUp(object sender, CancelEventArgs e)
		{
			this.OnSchemaQueryPopUp();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDatabaseChanged(object sender, EventArgs e)
		{
			this.OnDatabaseChanged();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnUseSchemaCheckedChanged(object sender, EventArgs e)
		{
			this.ValidateForm();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnSchemaQueryPopUp()
		{
		}
		#endregion

		#region IDisposable Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.lbDatabase = new DevExpress.XtraEditors.LabelControl();
			this.lbName = new DevExpress.XtraEditors.LabelControl();
			this.edName = new DevExpress.XtraEditors.TextEdit();
			this.cbDatabase = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lbSchema = new DevExpress.XtraEditors.LabelControl();
			this.cbSchema = new DevExpress.XtraEditors.ComboBoxEdit();
			this.pnButtons = new Devart.DbForge.Controls.DatabaseActionButtonsPanel();
			this.chkCopyData = new DevExpress.XtraEditors.CheckEdit();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.tlpTop = new System.Windows.Forms.TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDatabase)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDatabase.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSchema)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSchema.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCopyData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCopyData.Properties)).BeginInit();
			this.tlpMain.SuspendLayout();
			this.tlpTop.SuspendLayout();
			this.SuspendLayout();
            // 
            // lbDatabase
            // 
			this.lbDatabase.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lbDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbDatabase.Location = new System.Drawing.Point(0, 3);
			this.lbDatabase.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.lbDatabase.Name = "lbDatabase";
			this.lbDatabase.Size = new System.Drawing.Size(106, 13);
			this.lbDatabase.TabIndex = 0;
			this.lbDatabase.Text = "Destination &database:";
            // 
            // lbName
            // 
			this.lbName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lbName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbName.Location = new System.Drawing.Point(0, 59);
			this.lbName.Margin = new System.Windows.Forms.Padding(0, 11, 0, 0);
			this.lbName.Name = "lbName";
			this.lbName.Size = new System.Drawing.Size(87, 13);
			this.lbName.TabIndex = 4;
			this.lbName.Text = "&New object name:";
            // 
            // edName
            // 
			this.edName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edName.EditValue = "";
			this.edName.Location = new System.Drawing.Point(110, 56);
			this.edName.Margin = new System.Windows.Forms.Padding(4, 8, 0, 0);
			this.edName.Name = "edName";
			this.edName.Size = new System.Drawing.Size(190, 20);
			this.edName.TabIndex = 5;
			this.edName.TextChanged += new System.EventHandler(this.OnNameTextChanged);
            // 
            // cbDatabase
            // 
			this.cbDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbDatabase.EditValue = "";
			this.cbDatabase.Location = new System.Drawing.Point(110, 0);
			this.cbDatabase.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.cbDatabase.Name = "cbDatabase";
			this.cbDatabase.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbDatabase.Size = new System.Drawing.Size(190, 20);
			this.cbDatabase.TabIndex = 1;
			this.cbDatabase.SelectedValueChanged += new System.EventHandler(this.OnDatabaseChanged);
			this.cbDatabase.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.OnDatabaseQueryPopUp);
			this.cbDatabase.TextChanged += new System.EventHandler(this.OnNameTextChanged);
            // 
            // lbSchema
            // 
			this.lbSchema.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lbSchema.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbSchema.Location = new System.Drawing.Point(0, 31);
			this.lbSchema.Margin = new System.Windows.Forms.Padding(0, 11, 0, 0);
			this.lbSchema.Name = "lbSchema";
			this.lbSchema.Size = new System.Drawing.Size(97, 13);
			this.lbSchema.TabIndex = 2;
			this.lbSchema.Text = "Destination &schema:";
			this.lbSchema.Visible = false;
            // 
            // cbSchema
            // 
			this.cbSchema.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbSchema.EditValue = "";
			this.cbSchema.Location = new System.Drawing.Point(110, 28);
			this.cbSchema.Margin = new System.Windows.Forms.Padding(4, 8, 0, 0);
			this.cbSchema.Name = "cbSchema";
			this.cbSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbSchema.Size = new System.Drawing.Size(190, 20);
			this.cbSchema.TabIndex = 3;
			this.cbSchema.Visible = false;
			this.cbSchema.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.OnSchemaQueryPopUp);
			this.cbSchema.TextChanged += new System.EventHandler(this.OnSchemaTextChanged);
            // 
            // pnButtons
            // 
			this.pnButtons.AutoSize = true;
			this.pnButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.pnButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnButtons.Location = new System.Drawing.Point(0, 119);
			this.pnButtons.Margin = new System.Windows.Forms.Padding(0);
			this.pnButtons.Name = "pnButtons";
			this.pnButtons.Size = new System.Drawing.Size(316, 41);
			this.pnButtons.TabIndex = 1;
			this.pnButtons.ScriptChangesToQuery += new DevExpress.XtraBars.ItemClickEventHandler(this.OnScriptChangesToQuery);
			this.pnButtons.ScriptChangesToClipboard += new DevExpress.XtraBars.ItemClickEventHandler(this.OnScriptChangesToClipboard);
			this.pnButtons.ButtonOkClicked += new System.EventHandler(this.OnOkButtonClick);
			this.pnButtons.ButtonCancelClicked += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // chkCopyData
            // 
			this.chkCopyData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chkCopyData.Location = new System.Drawing.Point(110, 84);
			this.chkCopyData.Margin = new System.Windows.Forms.Padding(4, 8, 0, 0);
			this.chkCopyData.Name = "chkCopyData";
			this.chkCopyData.Properties.AutoWidth = true;
			this.chkCopyData.Properties.Caption = "&Copy data";
			this.chkCopyData.Size = new System.Drawing.Size(72, 19);
			this.chkCopyData.TabIndex = 6;
			this.chkCopyData.CheckedChanged += new System.EventHandler(this.OnUseSchemaCheckedChanged);
            // 
            // tlpMain
            // 
			this.tlpMain.AutoSize = true;
			this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpMain.ColumnCount = 1;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.Controls.Add(this.pnButtons, 0, 1);
			this.tlpMain.Controls.Add(this.tlpTop, 0, 0);
			this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 2;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.Size = new System.Drawing.Size(316, 160);
			this.tlpMain.TabIndex = 0;
            // 
            // tlpTop
            // 
			this.tlpTop.AutoSize = true;
			this.tlpTop.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpTop.ColumnCount = 2;
			this.tlpTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpTop.Controls.Add(this.lbDatabase, 0, 0);
			this.tlpTop.Controls.Add(this.cbDatabase, 1, 0);
			this.tlpTop.Controls.Add(this.lbSchema, 0, 1);
			this.tlpTop.Controls.Add(this.cbSchema, 1, 1);
			this.tlpTop.Controls.Add(this.lbName, 0, 2);
			this.tlpTop.Controls.Add(this.edName, 1, 2);
			this.tlpTop.Controls.Add(this.chkCopyData, 1, 3);
			this.tlpTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpTop.Location = new System.Drawing.Point(8, 8);
			this.tlpTop.Margin = new System.Windows.Forms.Padding(8);
			this.tlpTop.Name = "tlpTop";
			this.tlpTop.RowCount = 4;
			this.tlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpTop.Size = new System.Drawing.Size(300, 103);
			this.tlpTop.TabIndex = 0;
            // 
            // DuplicateObjectForm
            // 
			this.AcceptButton = this.pnButtons.ButtonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.pnButtons.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(316, 160);
			this.Controls.Add(this.tlpMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimumSize = new System.Drawing.Size(332, 171);
			this.Name = "DuplicateObjectForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Duplicate Object";
			((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDatabase.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDatabase)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSchema.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSchema)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCopyData.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCopyData)).EndInit();
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.tlpTop.ResumeLayout(false);
			this.tlpTop.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Runs after InitializeComponent and replaces its literal texts with resource strings;
		/// Initialize then appends the connection name to the caption.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeResources()
		{
			this.lbDatabase.Text = DbEditorsRes.DuplicateObjectForm_lbDatabase_Text;
			this.lbName.Text = DbEditorsRes.DuplicateObjectForm_lbName_Text;
			this.Text = DbEditorsRes.DuplicateObjectForm_this_Text;
			this.lbSchema.Text = DbEditorsRes.DuplicateObjectForm_lbSchema_Text;
			this.chkCopyData.Properties.Caption = DbEditorsRes.DuplicateObjectForm_chkCopyData_Properties_Caption;
		}
		#endregion
	}
}
