/*
 * Keeps a grid-bound list of per-file view models in step with the file collection of the observed
 * SQL Server database. When the observed object changes, the list is cleared and rebuilt from
 * Database.DbFiles. Adding or removing a file first changes the database's file collection, then
 * publishes an event with this instance as sender, then updates the local rows. The same two
 * events are subscribed here, filtered by the file's owner object, so incoming notifications add
 * or remove rows too. Every change to the list raises PropertyChanged for Files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;
using DatabaseFiles;
using DbFileChangeEvents;
using SqlDbFileEvents;

namespace SqlDatabaseFiles
{
    /// <summary>
    /// Represents class for managing database files with gridview in FilesPage.
    /// </summary>
    internal class DatabaseFilesViewModel : DbObjectViewModel
    {
        /// <summary>
        /// Created on first access through the Files getter, which is also the only place its
        /// ListChanged handler is attached.
        /// </summary>
        private BindingList<DatabaseFileViewModel> files;

        /// <summary>
        /// Gets Files db objects.
        /// </summary>
        public IBindingList Files
        {
            get
            {
                // The handler is attached only when the list is created, so it is attached once
                // and every add, remove or clear reaches OnFilesChanged.
                if (files == null)
                {
                    files = new BindingList<DatabaseFileViewModel>();
                    files.ListChanged += OnFilesChanged;
                }
                return files;
            }
        }

        /// <summary>
        /// Gets observed Database db object.
        /// </summary>
        SqlDatabase Database
        {
            // A hard cast, so an observed object that is not a SqlDatabase throws
            // InvalidCastException on any member that uses Database.
            get { return (SqlDatabase) DbObject; }
        }

        /// <summary>
        /// Verifies if a file with given index is allowed to be removed.
        /// </summary>
        public bool CanRemoveFile(int rowHandle)
        {
            // An out-of-range handle yields false instead of throwing; with 3 rows, handles 3 and
            // -1 both return false.
            if (rowHandle >= Files.Count || rowHandle < 0)
                return false;

            var file = (DatabaseFileViewModel) Files[rowHandle];

            // && binds tighter than ||, so an initial file is never removable, and a log file is
            // blocked only when it is the database's single log file. With two log files either
            // one can be removed; with one it cannot. The log count comes from Database.DbFiles,
            // not from the grid rows.
            if (file.IsFileInitial() || file.FileType == DbFileType.Log && Database.DbFiles.Count(f => f.FileType == DbFileType.Log) == 1)
                return false;

            return true;
        }

        /// <summary>
        /// Deletes a file with given index.
        /// </summary>
        public void RemoveFile(int rowHandle)
        {
            var file = (DatabaseFileViewModel) Files[rowHandle];

            // The model is updated before the event is published, and the row is dropped last;
            // RemoveFile(SqlDbFile) ignores a file that has no row.
            Database.DbFiles.Remove(file.DatabaseFile);
            ServiceManager.Events.GetEvent<DbFileChangedSenderEvent>().Publish(this, file.DatabaseFile);
            RemoveFile(file.DatabaseFile);
        }

        /// <summary>
        /// Adds a file.
        /// </summary>
        public void AddFile()
        {
            var file = new SqlDbFile(string.Empty, Database);
            // The name is generated against the files already in the database, using
            // AppendIndexerOptions.AppendForFirstEqual, before the file is added to that
            // collection.
            file.Name = EditHelper.GenerateName(file, Database.DbFiles, AppendIndexerOptions.AppendForFirstEqual);
            file.Filegroup = SqlDbFileGroup.GetDefaultFilegroupName(file.FileType == DbFileType.FileStream, Database);
            file.IsNotCreated = true;
            file.PhysicalName = file.GeneratePhysicalName(Database);

            // The file is added to the database before the event and before its row is created.
            Database.DbFiles.Add(file);

            ServiceManager.Events.GetEvent<SqlDbFileSenderEvent>().Publish(this, file);
            AddFile(file);
        }

        /// <summary>
        /// Verifies if a file with given index is allowed to be deleted.
        /// </summary>
        public bool CanDeleteFile(int rowHandle)
        {
            // Applies the same rule as CanRemoveFile but has no range check, so an out-of-range
            // handle throws from the list indexer.
            var file = (DatabaseFileViewModel) Files[rowHandle];

            if (file.IsFileInitial() || file.FileType == DbFileType.Log && Database.DbFiles.Count(f => f.FileType == DbFileType.Log) == 1)
                return false;

            return true;
        }

        /// <summary>
        /// Gets allowed file types.
        /// </summary>
        public DbFileType[] GetSupportedFileTypes()
        {
            List<DbFileType> fileTypes = new List<DbFileType>();
            // Data and Log are always offered; FileStream is added only when the server
            // information reports SupportsFileStreamOption.
            fileTypes.AddRange(new[] { DbFileType.Data, DbFileType.Log });
            if (((IPropertyProvider) DbObject.ServerInformation).IsPropertySupported("SupportsFileStreamOption"))
                fileTypes.Add(DbFileType.FileStream);
            return fileTypes.ToArray();
        }

        /// <summary>
        /// Verifies if file with given index has editor for the Filegroup.
        /// </summary>
        public bool IsDataOrFilestreamFile(int rowHandle)
        {
            var file = (DatabaseFileViewModel) Files[rowHandle];
            return (file.FileType == DbFileType.Data || file.FileType == DbFileType.FileStream);
        }

        /// <summary>
        /// Gets available filegroups for a given file.
        /// </summary>
        public string[] GetFileGroupNames(int rowHandle)
        {
            List<string> items = new List<string>();

            var file = (DatabaseFileViewModel) Files[rowHandle];
            // Log files match no case, so they get an empty array.
            switch (file.FileType)
            {
                case DbFileType.Data:
                    items.AddRange(Database.Filegroups.Where(filegroup => !filegroup.IsFilestream).Select(filegroup => filegroup.Name));
                    break;
                case DbFileType.FileStream:
                    items.AddRange(Database.Filegroups.Where(filegroup => filegroup.IsFilestream).Select(filegroup => filegroup.Name));
                    break;
            }

            return items.ToArray();
        }

        protected override void OnDbObjectChanged()
        {
            base.OnDbObjectChanged();

            // Clearing first keeps rows from a previous object out of the grid; with no observed
            // object the list stays empty.
            Files.Clear();

            if (DbObject == null)
                return;

            foreach (SqlDbFile file in Database.DbFiles)
            {
                AddFile(file);
            }
        }

        protected override void SubscribeEvents(bool allow)
        {
            base.SubscribeEvents(allow);

            // The same handler delegates are used for subscribing and unsubscribing, so a call
            // with false detaches exactly what a call with true attached.
            if (allow)
            {
                ServiceManager.Events.GetEvent<SqlDbFileSenderEvent>().Subscribe(FileChangedEvent, SameOwnerEventFilter);
                ServiceManager.Events.GetEvent<DbFileChangedSenderEvent>().Subscribe(FileDeletedEvent, SameOwnerEventFilter);
            }
            else
            {
                ServiceManager.Events.GetEvent<SqlDbFileSenderEvent>().Unsubscribe(FileChangedEvent);
                ServiceManager.Events.GetEvent<DbFileChangedSenderEvent>().Unsubscribe(FileDeletedEvent);
            }
        }

        void FileChangedEvent(SqlDbFile file)
        {
            AddFile(file);
        }

        void FileDeletedEvent(SqlDbFile file)
        {
            RemoveFile(file);
        }

        bool SameOwnerEventFilter(object sender, SqlDbFile file)
        {
            // The check is made against the file's owner object rather than the file itself.
            return SameReferenceEventFilter(sender, file.OwnerObject);
        }

        void AddFile(SqlDbFile file)
        {
            DatabaseFileViewModel vm = new DatabaseFileViewModel {DatabaseFile = file};
            this.Files.Add(vm);
            AddDisposableComponent(vm);
        }

        void RemoveFile(SqlDbFile file)
        {
            // Rows are matched to files by reference; when no row matches, nothing changes.
            var existingFile = this.Files.Cast<DatabaseFileViewModel>().FirstOrDefault(f => f.DatabaseFile == file);
            if (existingFile == null)
                return;
            this.Files.Remove(existingFile);
        }

        void OnFilesChanged(object sender, ListChangedEventArgs e)
        {
            // Raised for every list change, so rebuilding for a database with three files raises
            // it four times: once for the clear and once for each add.
            OnPropertyChanged("Files");
        }
    }
}
