/*
 * Shows a database's files in a grid bound to the view model's Files list and edits them there.
 * Binding sets the grid's source and rebuilds its columns, each object change rebuilds them again,
 * and adding, removing or moving the focus refreshes the buttons' enabled state. The file type and
 * filegroup cells pick from lists asked of the view model, while the autogrowth and path cells
 * open dialogs for the focused file. The handlers reach a file through the focused row's
 * data-source index into Files.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AutoGrowthEditors;
using DatabaseFiles;
using Devart.DbForge.SqlServer;
using Devart.Shell.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using FolderBrowser;
using SqlDatabaseFiles;

namespace Devart.DbForge.DbObjects.SqlServer
{
	/// <summary>
	/// The files of a database on its General page: logical and physical names, type, filegroup, size and autogrowth.
	/// </summary>
	internal class SqlDatabaseFilesView : DbObjectView
	{
		private readonly GridControl gcFiles = new GridControl { Dock = DockStyle.Fill };
		private readonly GridView gvFiles = new GridView();
		private readonly SimpleButton btAddFile = new SimpleButton { Text = SqlObjectEditorsRes.SqlDatabaseFilesView_biAddFile_Caption, AutoSize = true };
		private readonly SimpleButton btRemoveFile = new SimpleButton { Text = SqlObjectEditorsRes.SqlDatabaseFilesView_biRemoveFile_Caption, AutoSize = true };
		private readonly RepositoryItemComboBox riFileType = new RepositoryItemComboBox { TextEditStyle = TextEditStyles.DisableTextEditor };
		private readonly RepositoryItemComboBox riFilegroup = new RepositoryItemComboBox { TextEditStyle = TextEditStyles.DisableTextEditor };
		private readonly RepositoryItemButtonEdit riAutogrowth = new RepositoryItemButtonEdit { TextEditStyle = TextEditStyles.DisableTextEditor };
		private readonly RepositoryItemButtonEdit riPath = new RepositoryItemButtonEdit();

		public SqlDatabaseFilesView()
		{
			gcFiles.MainView = gvFiles;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
			buttons.Controls.AddRange(new Control[] { btAddFile, btRemoveFile });
			Controls.Add(gcFiles);
			Controls.Add(buttons);
			// The new file is added through the view model, and the buttons are re-evaluated
			// because the focus may now rest on a removable row.
			btAddFile.Click += (sender, e) => { FilesViewModel.AddFile(); UpdateControlState(); };
			// Posts and closes any open cell editor before the row goes, then removes by
			// data-source index, which can be negative when no row has focus.
			btRemoveFile.Click += (sender, e) => { gvFiles.CloseEditor(); FilesViewModel.RemoveFile(gvFiles.GetFocusedDataSourceRowIndex()); UpdateControlState(); };
			gvFiles.FocusedRowChanged += (sender, e) => UpdateControlState();
			riAutogrowth.Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis));
			riPath.Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis));
			// The filegroup list is refilled on every drop-down, since the allowed groups depend
			// on the focused file.
			riFilegroup.QueryPopUp += OnFilegroupQueryPopUp;
			riAutogrowth.ButtonClick += OnAutogrowthButtonClick;
			riPath.ButtonClick += OnPathButtonClick;
		}

		/// <summary>
		/// The cast holds because CreateViewModelInstance makes a DatabaseFilesViewModel.
		/// </summary>
		private DatabaseFilesViewModel FilesViewModel
		{
			get { return (DatabaseFilesViewModel)ViewModel; }
		}

		/// <summary>
		/// Null when no row has focus or the index lies past Files, for example index 3 when there
		/// are 3 files.
		/// </summary>
		private DatabaseFileViewModel FocusedFile
		{
			get
			{
				int index = gvFiles.GetFocusedDataSourceRowIndex();
				return index >= 0 && index < FilesViewModel.Files.Count ? (DatabaseFileViewModel)FilesViewModel.Files[index] : null;
			}
		}

		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new DatabaseFilesViewModel();
		}

		protected override void InitializeBinding()
		{
			base.InitializeBinding();
			gcFiles.DataSource = FilesViewModel.Files;
			UpdateGrid();
		}

		protected override void RemoveBinding()
		{
			base.RemoveBinding();
			// Swaps in an empty list so the grid no longer shows or edits the unbound view model's
			// files.
			gcFiles.DataSource = new List<DatabaseFileViewModel>();
		}

		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();
			UpdateGrid();
		}

		private void UpdateGrid()
		{
			// The fields, captions and editors arrays match by position; a null editor leaves the
			// column's default editor.
			string[] fields = { "LogicalName", "FileType", "Filegroup", "SizeInMegabytes", "AutogrowthString", "PhysicalFolderPath", "PhysicalFileNameWithoutExtension" };
			string[] captions =
			{
				SqlObjectEditorsRes.SqlDatabaseFilesView_colLogicalName_Caption, SqlObjectEditorsRes.SqlDatabaseFilesView_colFileType_Caption,
				SqlObjectEditorsRes.SqlDatabaseFilesView_colFilegroup_Caption, SqlObjectEditorsRes.SqlDatabaseFilesView_colSize_Caption,
				SqlObjectEditorsRes.SqlDatabaseFilesView_colAutogrowth_Caption, SqlObjectEditorsRes.SqlDatabaseFilesView_colPath_Caption,
				SqlObjectEditorsRes.SqlDatabaseFilesView_colFileName_Caption
			};
			RepositoryItem[] editors = { null, riFileType, riFilegroup, null, riAutogrowth, riPath, null };
			// Every existing column is hidden first, so columns the grid made for other fields
			// stay hidden; the loop then shows the seven in array order, for example FileType at
			// visible index 1.
			foreach (GridColumn column in gvFiles.Columns)
				column.VisibleIndex = -1;
			for (int i = 0; i < fields.Length; i++)
			{
				GridColumn column = gvFiles.Columns[fields[i]];
				// A field without a column yet gets one added by its field name.
				if (column == null)
					gvFiles.Columns.Add(column = new GridColumn { FieldName = fields[i] });
				column.Caption = captions[i];
				column.ColumnEdit = editors[i];
				column.Visible = true;
				column.VisibleIndex = i;
			}
			// With no object the file type list stays empty.
			riFileType.Items.Clear();
			if (DbObject != null)
				riFileType.Items.AddRange(FilesViewModel.GetSupportedFileTypes());
			UpdateControlState();
		}

		private void UpdateControlState()
		{
			btAddFile.Enabled = DbObject != null;
			// Removing needs an object and the view model's consent for the focused index.
			btRemoveFile.Enabled = DbObject != null && FilesViewModel.CanRemoveFile(gvFiles.GetFocusedDataSourceRowIndex());
		}

		private void OnFilegroupQueryPopUp(object sender, CancelEventArgs e)
		{
			ComboBoxEdit edit = (ComboBoxEdit)sender;
			edit.Properties.Items.Clear();
			int index = gvFiles.GetFocusedDataSourceRowIndex();
			// With no focused row, or a file that is neither data nor filestream, the drop-down is
			// cancelled and left empty.
			if (index < 0 || !FilesViewModel.IsDataOrFilestreamFile(index))
				e.Cancel = true;
			else
				edit.Properties.Items.AddRange(FilesViewModel.GetFileGroupNames(index));
		}

		private void OnAutogrowthButtonClick(object sender, ButtonPressedEventArgs e)
		{
			// The dialog works on the file's DatabaseFile directly; its result is not checked.
			if (FocusedFile == null)
				return;
			using (AutoGrowthOptionsDialog dialog = new AutoGrowthOptionsDialog())
			{
				dialog.SetDbFile(FocusedFile.DatabaseFile);
				dialog.ShowDialog(this);
			}
		}

		private void OnPathButtonClick(object sender, ButtonPressedEventArgs e)
		{
			DatabaseFileViewModel file = FocusedFile;
			if (file == null)
				return;
			using (DatabaseFolderBrowserForm dialog = new DatabaseFolderBrowserForm(new LocalFileSystem(), file.PhysicalFolderPath))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// The open path editor is closed before the folder is set, so its text is
					// posted first and the chosen folder is the value left.
					gvFiles.CloseEditor();
					file.PhysicalFolderPath = dialog.SelectedPath;
				}
			}
		}

		/// <summary>
		/// The folders of the machine the program runs on.
		/// </summary>
		private class LocalFileSystem : IFileSystemBrowserProvider
		{
			/// <summary>
			/// Roots are the machine's logical drives.
			/// </summary>
			public IEnumerable<string> GetRootFolders()
			{
				return Directory.GetLogicalDrives();
			}

			public IEnumerable<string> GetFolders(string path)
			{
				try
				{
					// A folder that can't be read for I/O or access reasons shows no subfolders
					// instead of throwing.
					return Directory.GetDirectories(path);
				}
				catch (IOException)
				{
					return new string[0];
				}
				catch (System.UnauthorizedAccessException)
				{
					return new string[0];
				}
			}
		}
	}
}
