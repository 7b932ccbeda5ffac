/*
 * Edits one SQL Server database file for a UI: logical name, file type, filegroup, size and a
 * physical path split into folder, file name and extension, plus a read-only autogrowth summary.
 * When the file is assigned, its physical name is split into three editable parts, and each edit
 * to a part writes a rebuilt physical name back to the file. Changes are shared with other
 * instances that show the same file through the service event aggregator, and each instance
 * ignores its own messages. Instances subscribe in the constructor and must be disposed to
 * unsubscribe.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Devart;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Common.Utils;
using Devart.DbForge;
using Devart.DbForge.SqlServer;
using Devart.DbForge.DbObjects.SqlServer;
using DbFileAddEvents;
using DbFileRemoveEvents;
using DbFileRenameEvents;

namespace DatabaseFiles
{
    internal class DatabaseFileViewModel : ViewModelBase, IDisposable
    {
        #region Initialization

        /// <summary>
        /// Subscribing only when the aggregator exists lets the class be built without a running
        /// shell.
        /// </summary>
        public DatabaseFileViewModel()
        {
            if (ServiceManager.Events != null)
                SubscribeToEvents(true);
        }

        public void Dispose()
        {
            if (ServiceManager.Events != null)
                SubscribeToEvents(false);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Assigning a new file drops the cached edit helper, because it was resolved from the
        /// previous file's connection provider. It also re-splits the physical name into the three
        /// path fields, which are then set without their own change notifications.
        /// </summary>
        public SqlDbFile DatabaseFile
        {
            get => dbFile;
            set
            {
                if (dbFile == value)
                    return;
                dbFile = value;
                editHelper = null;
                InitialisePhysicalProperties();
                OnPropertyChanged(nameof(DatabaseFile));
            }
        }

        public SqlDatabase Database =>
            DatabaseFile?.OwnerObject;

        public string LogicalName
        {
            get => DatabaseFile?.Name ?? String.Empty;
            // The other property setters below also write through DatabaseFile without a null
            // check, so a file must be assigned before any of them is set.
            set
            {
                if (LogicalName == value)
                    return;

                // This is evaluated before the rename because the match test compares the physical
                // name against the current logical name. After the rename it would compare against
                // the new name and nearly always fail.
                bool isAutoFilePathEnabled = IsFileNotCreated() && IsPhysicalNameMatching(DatabaseFile);

                DatabaseFile.Name = value;
                OnPropertyChanged(nameof(LogicalName));

                // Other instances that show the same file receive this message and re-raise their
                // LogicalName notification.
                ServiceManager.Events
                    .GetEvent<DbFileRemovedSenderEvent>()
                    .Publish(this, DatabaseFile);

                // refresh physical file name
                if (isAutoFilePathEnabled)
                {
                    // The physical name follows the logical name only while the file does not
                    // exist yet and its physical name was still the generated one. For example,
                    // renaming "Sales" to "Orders" turns "C:\Data\Sales.mdf" into
                    // "C:\Data\Orders.mdf", but a hand-edited physical name is kept.
                    PhysicalFileNameWithoutExtension = LogicalName;
                    UpdatePhysicalName();
                }
            }
        }

        public string PhysicalName => DatabaseFile?.PhysicalName ?? string.Empty;

        public string PhysicalExtension
        {
            get => physicalExtension;
            set
            {
                if (PhysicalExtension == value)
                    return;

                physicalExtension = value;
                OnPropertyChanged(nameof(PhysicalExtension));
                UpdatePhysicalName();
            }
        }

        public string PhysicalFolderPath
        {
            get => physicalFolderPath;
            set
            {
                // Path.GetFullPath is called only to validate the path, and its result is
                // discarded. A failure is rethrown as a MessageException carrying the same text,
                // and the field stays unchanged. An empty or null value skips the check and means
                // no folder.
                if (PhysicalFolderPath == value)
                    return;

                // check valid path
                try
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        Path.GetFullPath(value);
                    }
                }
                catch (Exception e)
                {
                    throw new MessageException(e.Message);
                }

                physicalFolderPath = value;
                OnPropertyChanged(nameof(PhysicalFolderPath));
                UpdatePhysicalName();
            }
        }

        public bool IsFileInitial() => DatabaseFile != null && DatabaseFile.IsInitial;

        public bool IsDatabaseFileNotCreated() => DatabaseFile == null || DatabaseFile.IsNotCreated;

        public bool HasInitialFile() => DatabaseFile != null && DatabaseFile.IsInitial;

        public bool IsFileInitialized() => DatabaseFile != null && DatabaseFile.IsInitial;

        public bool IsFileNotCreated() => IsDatabaseFileNotCreated();

        public string PhysicalFileNameWithoutExtension
        {
            get => physicalFileNameWithoutExtension;
            set
            {
                if (PhysicalFileNameWithoutExtension == value)
                    return;

                // The equality check above uses the raw value, but the stored value has every
                // invalid file-name character replaced with "_".
                physicalFileNameWithoutExtension = FileUtils.ReplaceInvalidCharacters(
                    value ?? string.Empty, Path.GetInvalidFileNameChars(), "_");
                OnPropertyChanged(nameof(PhysicalFileNameWithoutExtension));
                UpdatePhysicalName();
            }
        }

        public DbFileType FileType
        {
            get =>
                DatabaseFile?.FileType ?? DbFileType.Data;

            set
            {
                if (FileType == value)
                    return;

                // Changing the type resets the filegroup to the database's default filegroup of
                // the matching kind: a non-filestream group for Data, a filestream group for
                // FileStream, and none for any other type. If no such default exists, the
                // filegroup is set to an empty string.
                DatabaseFile.FileType = value;

                switch (DatabaseFile.FileType)
                {
                    case DbFileType.Data:
                        Filegroup = DefaultStandardFilegroup == null ? string.Empty : DefaultStandardFilegroup.Name;
                        break;
                    case DbFileType.FileStream:
                        Filegroup = DefaultFsFilegroup == null ? string.Empty : DefaultFsFilegroup.Name;
                        break;
                    default:
                        Filegroup = string.Empty;
                        break;
                }

                OnPropertyChanged(nameof(FileType));
            }
        }

        public string Filegroup
        {
            get => DatabaseFile?.Filegroup ?? string.Empty;
            set
            {
                if (Filegroup == value)
                    return;

                DatabaseFile.Filegroup = value;
                OnPropertyChanged(nameof(Filegroup));
            }
        }

        public long Size
        {
            get => DatabaseFile?.Size ?? 0;
            set
            {
                if (Size == value)
                    return;

                DatabaseFile.Size = value;
                OnPropertyChanged(nameof(Size));
                OnPropertyChanged(nameof(SizeInMegabytes));
            }
        }

        /// <summary>
        /// The setter multiplies by 1024, so setting 5 stores a Size of 5120. The getter passes
        /// Size to SqlDbFile.RoundToMb, and Size's setter also raises this property's notification.
        /// </summary>
        public long SizeInMegabytes
        {
            get => SqlDbFile.RoundToMb(Size);
            set => Size = value * 1024;
        }

        public string AutogrowthString
        {
            get
            {
                // For filestream files, only the size limit is shown, and only when the server
                // reports support for changing the filestream maximum size. Any other file shows
                // nothing when autogrowth is off. Otherwise it shows the growth step, either as a
                // percent or rounded to megabytes, followed by the limit text.
                if (DatabaseFile.FileType == DbFileType.FileStream)
                {
                    if (!((IPropertyProvider)Database.ServerInformation).IsPropertySupported("SupportsChangeFilestreamMaxSize"))
                        return string.Empty;

                    return FormatAutogrowthLimit(DatabaseFile);
                }

                if (!DatabaseFile.IsAutogrowthEnabled)
                    return string.Empty;

                StringBuilder sb = new StringBuilder();

                if (DatabaseFile.IsPercentGrowth)
                {
                    sb.AppendFormat(MsSqlSR.DatabaseMainPageAutogrowthPercentValue, DatabaseFile.Growth);
                }
                else
                {
                    sb.AppendFormat(MsSqlSR.DatabaseMainPageAutogrowthAbsoluteValue, SqlDbFile.RoundToMb(DatabaseFile.Growth));
                }

                return sb.Append(FormatAutogrowthLimit(DatabaseFile)).ToString();
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// The helper is resolved lazily from the container of the database's connection provider
        /// and cached until DatabaseFile is reassigned.
        /// </summary>
        private IDbObjectEditHelper EditHelper => editHelper ?? (editHelper = ServiceManager.GetContainer(Database.ConnectionSupport.Provider).Resolve<IDbObjectEditHelper>());

        private SqlDbFileGroup DefaultStandardFilegroup => Database?.Filegroups.FirstOrDefault(filegroup => filegroup.IsDefault && !filegroup.IsFilestream);

        private SqlDbFileGroup DefaultFsFilegroup => Database?.Filegroups.FirstOrDefault(filegroup => filegroup.IsDefault && filegroup.IsFilestream);

        #endregion

        #region Private Fields

        private SqlDbFile dbFile;
        private string physicalFolderPath;
        private string physicalFileNameWithoutExtension;
        private string physicalExtension;
        private IDbObjectEditHelper editHelper;

        #endregion

        #region Operations

        /// <summary>
        /// Rebuilds a name from the file's current folder and extension with the sanitized logical
        /// name, then compares it ordinally with the real physical name. On Windows, for Name
        /// "Sales" and PhysicalName "C:\Data\Sales.mdf", the split gives "C:\Data\" and ".mdf", and
        /// the rebuild gives "C:\Data\Sales.mdf", so the result is true.
        /// </summary>
        public static bool IsPhysicalNameMatching(SqlDbFile file)
        {
            SplitPhysicalName(file, out var currentPath, out var currentName, out var currentExtension);
            return string.Equals(BuildPhysicalName(currentPath, FileUtils.ReplaceInvalidCharacters
                                      (file.Name ?? string.Empty, Path.GetInvalidFileNameChars(), "_"),
                                      file.Name, currentExtension), file.PhysicalName);
        }

        public static void SplitPhysicalName(SqlDbFile file, out string currentPath, out string currentName, out string currentExtension)
        {
            Guard.ArgumentNotNull(file, nameof(file));

            currentExtension = Path.GetExtension(file.PhysicalName);
            currentName = Path.GetFileNameWithoutExtension(file.PhysicalName);
            // The folder is everything before the name and extension, so it keeps its trailing
            // separator. BuildPhysicalName trims that separator again.
            currentPath = file.PhysicalName.Substring(0, file.PhysicalName.Length - currentExtension.Length - currentName.Length);
        }

        public static string BuildPhysicalName(string folderPath, string nameWithoutExtension, string name, string extension)
        {
            StringBuilder sb = new StringBuilder();
            // A folder that contains '/' switches both the joining separator and the fallback
            // sanitizing to '/'. In that case only '/' is replaced in the logical name.
            bool isAlternate = folderPath != null
                && folderPath.Contains('/');

            char separatorChar = isAlternate
                ? Path.AltDirectorySeparatorChar
                : Path.DirectorySeparatorChar;

            string directory = String.IsNullOrEmpty(folderPath)
                ? string.Empty
                : folderPath.TrimEnd(separatorChar);

            if (!String.IsNullOrEmpty(directory))
            {
                sb.Append(directory)
                    .Append(separatorChar);
            }

            char[] invalidFileNameChars = 
                isAlternate
                ? new[] { Path.AltDirectorySeparatorChar } 
                : Path.GetInvalidFileNameChars();

            // When no explicit file name is given, the logical name is sanitized and used instead.
            // The extension is appended as given, dot included, as returned by Path.GetExtension.
            sb.Append(String.IsNullOrEmpty(nameWithoutExtension)
                ? FileUtils.ReplaceInvalidCharacters
                (name ?? string.Empty, invalidFileNameChars, "_")
                : nameWithoutExtension);

            sb.Append(extension);

            return sb.ToString();
        }

        /// <summary>
        /// All three subscriptions use FilterEvents, so a handler runs only for messages about this
        /// instance's file that another sender published. Unsubscribing matches on the same handler
        /// methods.
        /// </summary>
        private void SubscribeToEvents(bool subscribe)
        {
            if (subscribe)
            {
                ServiceManager.Events
                    .GetEvent<DbFileRemovedSenderEvent>()
                    .Subscribe(FileNameChanged, FilterEvents);

                ServiceManager.Events
                    .GetEvent<DbFileAddedSenderEvent>()
                    .Subscribe(FilePhysicalPathComponentChanged, FilterEvents);

                ServiceManager.Events
                    .GetEvent<DbFileRenamedSenderEvent>()
                    .Subscribe(AutogrowthChanged, FilterEvents);
            }
            else
            {
                ServiceManager.Events
                    .GetEvent<DbFileRemovedSenderEvent>()
                    .Unsubscribe(FileNameChanged);

                ServiceManager.Events
                    .GetEvent<DbFileAddedSenderEvent>()
                    .Unsubscribe(FilePhysicalPathComponentChanged);

                ServiceManager.Events
                    .GetEvent<DbFileRenamedSenderEvent>()
                    .Unsubscribe(AutogrowthChanged);
            }
        }

        private void FileNameChanged(SqlDbFile obj)
        {
            OnPropertyChanged(nameof(LogicalName));
        }

        private void AutogrowthChanged(SqlDbFile obj)
        {
            OnPropertyChanged(nameof(AutogrowthString));
        }

        /// <summary>
        /// This sets the fields directly rather than through the setters. That way, loading a file
        /// neither rewrites its physical name nor publishes change messages.
        /// </summary>
        private void InitialisePhysicalProperties()
        {
            physicalExtension = physicalFileNameWithoutExtension = physicalFolderPath = string.Empty;
            if (DatabaseFile == null)
                return;

            SplitPhysicalName(DatabaseFile, out physicalFolderPath, out physicalFileNameWithoutExtension, out physicalExtension);
        }

        /// <summary>
        /// Another instance changed the shared file's physical name, so the parts are split again
        /// and every path property is re-announced.
        /// </summary>
        private void FilePhysicalPathComponentChanged(SqlDbFile obj)
        {
            InitialisePhysicalProperties();

            OnPropertyChanged(nameof(PhysicalFolderPath));
            OnPropertyChanged(nameof(PhysicalFileNameWithoutExtension));
            OnPropertyChanged(nameof(PhysicalExtension));
            OnPropertyChanged(nameof(PhysicalName));
        }

        private bool FilterEvents(object sender, SqlDbFile arg)
        {
            // Rejecting messages whose sender is this instance stops UpdatePhysicalName from
            // reacting to its own publication.
            if (DatabaseFile == null || sender == this)
                return false;

            return DatabaseFile == arg;
        }

        private void UpdatePhysicalName()
        {
            // Composes the name from the current folder, file name and extension, falling back to
            // the logical name when the file-name part is empty. The message published next lets
            // other instances that show this file re-split the new name.
            DatabaseFile.PhysicalName = BuildPhysicalName(
                PhysicalFolderPath, PhysicalFileNameWithoutExtension, LogicalName, PhysicalExtension);
            OnPropertyChanged(nameof(PhysicalName));

            ServiceManager.Events
                .GetEvent<DbFileAddedSenderEvent>()
                .Publish(this, DatabaseFile);
        }

        private static string FormatAutogrowthLimit(SqlDbFile file)
        {
            // A MaxSize of -1 is shown as unlimited. Any other value is rounded to megabytes and
            // inserted into the limit text.
            if (file.MaxSize == -1)
            {
                return MsSqlSR.DatabaseMainPageUnlimited;
            }
            else
            {
                return string.Format(MsSqlSR.DatabaseMainPageLimitedTo, SqlDbFile.RoundToMb(file.MaxSize));
            }
        }

        #endregion
    }
}
