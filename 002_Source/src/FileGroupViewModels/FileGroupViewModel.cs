/*
 * Wraps one SQL Server filegroup for editing and exposes its name, type, default and read-only
 * flags, and how many database files belong to it. When an event service exists, each instance
 * subscribes to DbFileGroupRemovedSenderEvent on construction and unsubscribes in Dispose.
 * Changing Default runs EnforceSingleDefault, which keeps one default per group type in the
 * database. It publishes the same event for every filegroup whose flag it changes, so other view
 * models of those filegroups refresh.
 */
using DbFileGroupRemoveEvents;
using Devart.DbForge;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;
using Devart.Shell.Common;
using System;
using System.ComponentModel;
using System.Linq;

namespace FileGroupViewModels
{
    internal class FileGroupViewModel : ViewModelBase, IDisposable
    {
        private SqlDbFileGroup filegroup;

        public FileGroupViewModel()
        {
            // With no event service the view model still works, but it never refreshes Default
            // after changes made elsewhere.
            if (ServiceManager.Events != null)
                SubscribeEvents(true);
        }

        public void Dispose()
        {
            if (ServiceManager.Events != null)
                SubscribeEvents(false);
        }

        public SqlDbFileGroup Filegroup
        {
            get { return filegroup; }
            set
            {
                if (filegroup == value)
                    return;

                filegroup = value;
                OnPropertyChanged("Filegroup");
            }
        }

        public string Name
        {
            get { return Filegroup != null ? Filegroup.Name : string.Empty; }
            set
            {
                // The setter writes straight to Filegroup, so Filegroup must be assigned first;
                // only the getter copes with null.
                if (Name == value)
                    return;
                Filegroup.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public SqlDbFileGroupType GroupType
        {
            get { return Filegroup != null ? Filegroup.GroupType : SqlDbFileGroupType.Rows; }
        }

        public bool Default
        {
            get { return Filegroup != null && Filegroup.IsDefault; }
            set
            {
                if (Default == value)
                    return;
                // EnforceSingleDefault may undo this write: clearing the only default of a type
                // finds no other default, so IsDefault is set back to true. Publishing with this
                // as sender refreshes other view models of the same filegroup, while this one
                // raises its own change below.
                Filegroup.IsDefault = value;

                EnforceSingleDefault(Filegroup, this);
                ServiceManager.Events.GetEvent<DbFileGroupRemovedSenderEvent>().Publish(this, Filegroup);
                OnPropertyChanged("Default");
            }
        }

        public bool ReadOnly
        {
            get { return Filegroup != null && Filegroup.IsReadOnly; }
            set
            {
                if (ReadOnly == value)
                    return;
                Filegroup.IsReadOnly = value;
                OnPropertyChanged("ReadOnly");
            }
        }

        public int FilesCount
        {
            // string.Equals is ordinal and case-sensitive, so a file in "data" is not counted for
            // a filegroup named "DATA".
            get { return Filegroup != null ? Database.DbFiles.Count(c => string.Equals(c.Filegroup, Name)) : 0; }
        }

        private SqlDatabase Database
        {
            get { return Filegroup != null ? Filegroup.OwnerObject : null; }
        }

        /// <summary>
        /// Example: A is the Rows default and B is set default; A is found, cleared and announced.
        /// If B is cleared and no other Rows default exists, B becomes default again.
        /// </summary>
        public static void EnforceSingleDefault(SqlDbFileGroup filegroup, object sender)
        {
            var existingFilegroups = filegroup.OwnerObject.Filegroups.Where(existingFilegroup =>
                existingFilegroup.GroupType == filegroup.GroupType && existingFilegroup.IsDefault && existingFilegroup != filegroup).ToList();

            if (existingFilegroups.Count() == 0)
                filegroup.IsDefault = true;

            if (filegroup.IsDefault)
                existingFilegroups.ForEach(existingFilegroup =>
                {
                    existingFilegroup.IsDefault = false;
                    ServiceManager.Events.GetEvent<DbFileGroupRemovedSenderEvent>().Publish(sender, existingFilegroup);
                });
        }

        private void SubscribeEvents(bool subscribe)
        {
            if (subscribe)
            {
                ServiceManager.Events.GetEvent<DbFileGroupRemovedSenderEvent>().Subscribe(OnDefaultChanged, (object sender, SqlDbFileGroup filegroup) =>
                {
                    // Handles only events about its own filegroup raised by another sender, so its
                    // own publishes do not loop back.
                    return Filegroup != null && sender != this && filegroup == Filegroup;
                });
            }
            else
                ServiceManager.Events.GetEvent<DbFileGroupRemovedSenderEvent>().Unsubscribe(OnDefaultChanged);
        }

        private void OnDefaultChanged(SqlDbFileGroup filegroup)
        {
            OnPropertyChanged("Default");
        }
    }
}
