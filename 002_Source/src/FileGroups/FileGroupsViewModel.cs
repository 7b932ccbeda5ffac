/*
 * Keeps a bindable list of FileGroupViewModel objects in step with the Filegroups collection of
 * the SqlDatabase being edited. It also offers the add, remove and capability checks, which the
 * editor calls by list position. The list is rebuilt when the edited object changes, and it grows
 * or shrinks through its own add and remove methods. It also follows add and change events
 * filtered through SameReferenceEventFilter on the owning database. Each operation updates the
 * model first, then the view model list, then publishes; when a default filegroup is removed, the
 * default passes to another of its type.
 */
using DbFileGroupChangeEvents;
using DbFileGroupRemoveEvents;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;
using FileGroupViewModels;
using SqlDbFileGroupEvents;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace FileGroups
{
    internal class FileGroupsViewModel : DbObjectViewModel
    {
        private BindingList<FileGroupViewModel> filegroups;

        /// <summary>
        /// Created on first access; every list change is re-raised as a Filegroups property change
        /// so bindings refresh.
        /// </summary>
        public IBindingList Filegroups
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (filegroups == null)
                {
                    filegroups = new BindingList<FileGroupViewModel>();
                    filegroups.ListChanged += OnFilegroupsListChanged;
                }
                return filegroups;
            }
        }

        private SqlDatabase Database
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (SqlDatabase)DbObject; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanAddFilegroup(SqlDbFileGroupType groupType)
        {
            switch (groupType)
            {
                case SqlDbFileGroupType.FileStreamDataFilegroup:
                    // FileStream filegroups depend on server support, and a database may hold at
                    // most one memory-optimized filegroup; every other type is allowed.
                    return DbObject.ConnectionSupport.ServerInformation.IsPropertySupported("SupportsFilestream");

                case SqlDbFileGroupType.MemoryOptimizedDataFilegroup:
                    return !Database.Filegroups.Exists(existingFilegroup => existingFilegroup.GroupType == SqlDbFileGroupType.MemoryOptimizedDataFilegroup);

                default:
                    return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsNonPrimaryFileGroup(int filegroupIndex)
        {
            // The index is a position in Filegroups; an index outside the list throws from the
            // list indexer.
            FileGroupViewModel viewModel = GetFilegroup(filegroupIndex);
            return !viewModel.Filegroup.GetIsPrimary(NameConverter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsMemoryOptimizedSupported()
        {
            return DbObject.ServerInformation.IsPropertySupported("SupportsMemoryOptimizedData");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFileGroup(SqlDbFileGroupType groupType)
        {
            // Starts with an empty name so EditHelper.GenerateName can derive one that differs
            // from the existing filegroups.
            SqlDbFileGroup filegroup = new SqlDbFileGroup(string.Empty, Database);
            filegroup.Name = EditHelper.GenerateName(filegroup, Database.Filegroups, AppendIndexerOptions.AppendForNextEqual);
            filegroup.GroupType = groupType;

            // Only Rows and FileStream filegroups get a default flag here, and only when none of
            // that type exists yet. The count runs before Add, so the first Rows filegroup becomes
            // default.
            if (filegroup.GroupType == SqlDbFileGroupType.FileStreamDataFilegroup || filegroup.GroupType == SqlDbFileGroupType.Rows)
                filegroup.IsDefault = Database.Filegroups.Count(fg => fg.GroupType == groupType) == 0;

            Database.Filegroups.Add(filegroup);
            AddFileGroupViewModel(filegroup);
            // Published with this as sender after the local list already holds the new view model.
            ServiceManager.Events.GetEvent<SqlDbFileGroupSenderEvent>().Publish(this, filegroup);
        }

        /// <summary>
        /// Adds a filegroup created outside this view model. Subscribers build its view model from
        /// the event first. EnforceSingleDefault then makes it default if its type has none, or
        /// clears the previous default if it is already one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AttachFileGroup(SqlDatabase database, SqlDbFileGroup filegroup, object sender)
        {
            database.Filegroups.Add(filegroup);
            ServiceManager.Events.GetEvent<SqlDbFileGroupSenderEvent>().Publish(sender, filegroup);

            FileGroupViewModel.EnforceSingleDefault(filegroup, sender);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveFileGroup(int filegroupIndex)
        {
            FileGroupViewModel viewModel = GetFilegroup(filegroupIndex);

            // The replacement is chosen before removal from other filegroups of the same type. For
            // example, removing default Rows group A while B is also Rows makes B default. With no
            // such group, the type is left without a default.
            SqlDbFileGroup filegroupWithSameType = viewModel.Default
                ? Database.Filegroups.FirstOrDefault(existingFilegroup => existingFilegroup.GroupType == viewModel.GroupType && existingFilegroup != viewModel.Filegroup)
                : null;

            Database.Filegroups.Remove(viewModel.Filegroup);
            RemoveFileGroupViewModel(viewModel.Filegroup);

            // The removed model object is the payload, so listeners match their view models by
            // reference.
            ServiceManager.Events.GetEvent<DbFileGroupChangedSenderEvent>().Publish(this, viewModel.Filegroup);

            if (filegroupWithSameType == null)
                return;

            // Published as DbFileGroupRemovedSenderEvent so B's view models refresh their Default
            // value.
            filegroupWithSameType.IsDefault = true;
            ServiceManager.Events.GetEvent<DbFileGroupRemovedSenderEvent>().Publish(this, filegroupWithSameType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanRemoveFileGroup(int filegroupIndex)
        {
            FileGroupViewModel viewModel = GetFilegroup(filegroupIndex);
            return !viewModel.Filegroup.GetIsPrimary(NameConverter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanEditFileGroup(int filegroupIndex)
        {
            FileGroupViewModel viewModel = GetFilegroup(filegroupIndex);
            // Primary and memory-optimized filegroups cannot be edited.
            return !viewModel.Filegroup.GetIsPrimary(NameConverter) && viewModel.GroupType != SqlDbFileGroupType.MemoryOptimizedDataFilegroup;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanMakeDefault(int filegroupIndex)
        {
            FileGroupViewModel viewModel = GetFilegroup(filegroupIndex);
            // Memory-optimized filegroups are never offered as default.
            return !viewModel.Default && viewModel.GroupType != SqlDbFileGroupType.MemoryOptimizedDataFilegroup;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SubscribeEvents(bool subscribe)
        {
            base.SubscribeEvents(subscribe);

            if (subscribe)
            {
                ServiceManager.Events.GetEvent<SqlDbFileGroupSenderEvent>().Subscribe(OnFileGroupAdded, (object sender, SqlDbFileGroup filegroup) => SameReferenceEventFilter(sender, filegroup.OwnerObject));
                ServiceManager.Events.GetEvent<DbFileGroupChangedSenderEvent>().Subscribe(OnFileGroupRemoved, (object sender, SqlDbFileGroup filegroup) => SameReferenceEventFilter(sender, filegroup.OwnerObject));
            }
            else
            {
                ServiceManager.Events.GetEvent<SqlDbFileGroupSenderEvent>().Unsubscribe(OnFileGroupAdded);
                ServiceManager.Events.GetEvent<DbFileGroupChangedSenderEvent>().Unsubscribe(OnFileGroupRemoved);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDbObjectChanged()
        {
            base.OnDbObjectChanged();

            // The list is cleared before the null check, so with no edited object it stays empty.
            Filegroups.Clear();
            if (DbObject == null)
                return;

            foreach (SqlDbFileGroup filegroup in Database.Filegroups)
                AddFileGroupViewModel(filegroup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileGroupAdded(SqlDbFileGroup filegroup)
        {
            AddFileGroupViewModel(filegroup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileGroupRemoved(SqlDbFileGroup filegroup)
        {
            RemoveFileGroupViewModel(filegroup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddFileGroupViewModel(SqlDbFileGroup filegroup)
        {
            // Each view model subscribes to events in its constructor, so it is handed to
            // AddDisposableComponent.
            FileGroupViewModel viewModel = new FileGroupViewModel();
            viewModel.Filegroup = filegroup;

            Filegroups.Add(viewModel);
            AddDisposableComponent(viewModel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveFileGroupViewModel(SqlDbFileGroup filegroup)
        {
            // Matched by reference to the model object; nothing happens when no view model wraps
            // it.
            FileGroupViewModel existingViewModel = Filegroups.Cast<FileGroupViewModel>().FirstOrDefault(viewModel => viewModel.Filegroup == filegroup);
            if (existingViewModel != null)
                Filegroups.Remove(existingViewModel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FileGroupViewModel GetFilegroup(int filegroupIndex)
        {
            return (FileGroupViewModel)Filegroups[filegroupIndex];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFilegroupsListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged("Filegroups");
        }
    }
}
