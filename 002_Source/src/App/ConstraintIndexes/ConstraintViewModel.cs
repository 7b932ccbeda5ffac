/*
 * Presents a unique-key constraint's backing relational index for editing: its index type as a
 * display label, plus lazily created comment and storage sub-models. The index is never cached;
 * every access looks it up again from the current table and constraint. Setting IndexType writes
 * the index's Clustered flag and publishes DbIndexChangedSenderEvent with this model as sender.
 * Through SubscribeEvents, models of the same index re-raise IndexType or IndexOptions change
 * notifications when such events arrive. OnDbObjectChanged rebinds the comment model to the
 * constraint and the storage model to the index's storage options.
 */
namespace App.ConstraintIndexes
{
    using System;
    using System.ComponentModel;
    using Devart.DbForge;
    using Devart.DbForge.DbObjects;
    using Devart.DbForge.DbObjects.SqlServer;
    using Devart.DbForge.SqlServer;
    using Devart.Shell;
    using Devart.Shell.Common;
    using App.IndexEvents;
    using App.Naming;
    using App.Storage;
    using App.IndexOptionEvents;
    using App.Comments;
    using App.Columns;

    internal class ConstraintViewModel : DbConstraintViewModel
    {
        private SqlObjectCommentViewModel commentViewModel;
        private StorageViewModel storageOptions;

        /// <summary>
        /// Getter: empty when no index is found, the nonclustered-hash label for a HashIndex,
        /// otherwise clustered or nonclustered from the Clustered flag.
        /// </summary>
        public string IndexType
        {
            get
            {
                if (GetRelationalIndex() == null)
                {
                    return string.Empty;
                }

                if (GetRelationalIndex().ObjectType == "HashIndex")
                {
                    return DbObjectSqlSR.NonclusteredHash;
                }
                else
                {
                    if (!GetRelationalIndex().Clustered)
                    {
                        return DbObjectSqlSR.Nonclustered;
                    }

                    return DbObjectSqlSR.Clustered;
                }
            }

            set
            {
                // Comparing with the current label skips the write, the event and the notification
                // when the selection is unchanged.
                if (IndexType == value)
                {
                    return;
                }

                // Any label other than the clustered one, the nonclustered-hash label included,
                // sets Clustered to false; ObjectType is not touched here.
                GetSqlRelationalIndex().Clustered = value == DbObjectSqlSR.Clustered;

                // Passing this as sender lets subscribers tell who made the change.
                ServiceManager.Events.GetEvent<DbIndexChangedSenderEvent>().Publish(this, GetSqlRelationalIndex());

                OnPropertyChanged("IndexType");
            }
        }

        public SqlObjectCommentViewModel GetCommentViewModel()
        {
            // Created once; registering it as a disposable component ties its lifetime to this
            // model, and TranslatePropertyChange hooks its Comment property to this model's
            // Comment.
            if (commentViewModel == null)
            {
                commentViewModel = new SqlObjectCommentViewModel();

                AddDisposableComponent(commentViewModel);

                TranslatePropertyChange("Comment", commentViewModel, "Comment");
            }

            return commentViewModel;
        }

        public StorageViewModel StorageOptions
        {
            get
            {
                if (storageOptions == null)
                {
                    // Created on first access; every property change of the storage model is
                    // re-raised here as StorageOptions.
                    storageOptions = new StorageViewModel();

                    storageOptions.PropertyChanged += OnStorageOptionsPropertyChanged;

                    AddDisposableComponent(storageOptions);
                }

                return storageOptions;
            }
        }

        private IRelationalIndex GetRelationalIndex()
        {
            // Returns null while DbObject is unset; otherwise it asks SqlTable for the index
            // behind UniqueKey on each call.
            if (DbObject != null)
            {
                return SqlTable.GetRelationalIndexByConstraint(Table, UniqueKey);
            }

            return null;
        }

        private SqlRelationalIndex GetSqlRelationalIndex()
        {
            return GetRelationalIndex() as SqlRelationalIndex;
        }

        protected override void OnDbObjectChanged()
        {
            base.OnDbObjectChanged();

            // Calling GetCommentViewModel rather than reading the field makes sure the sub-model
            // exists before it is bound.
            GetCommentViewModel().DbObject = base.DbObject;

            // A null index casts to null, so ?. leaves the storage model with no object instead of
            // throwing.
            StorageOptions.DbObject = ((SqlIndex)GetSqlRelationalIndex())?.StorageOptions;
        }

        protected override void SubscribeEvents(bool subscribe)
        {
            base.SubscribeEvents(subscribe);

            if (subscribe)
            {
                // Index-type changes are filtered by the base default filter; the handler only
                // raises a notification, and the getter recomputes the label.
                ServiceManager.Events.GetEvent<DbIndexChangedSenderEvent>().Subscribe(OnIndexTypeChanged,
                    (object sender, IDbIndex index) => base.DefaultEventFilter(sender, index));

                // Option changes use IndexOptionsEventFilter, so they are matched against this
                // model's own index.
                ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Subscribe(OnIndexOptionsChanged,
                    (object sender, IDbIndex index) => IndexOptionsEventFilter(sender, index));
            }
            else
            {
                ServiceManager.Events.GetEvent<DbIndexChangedSenderEvent>().Unsubscribe(OnIndexTypeChanged);
                ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Unsubscribe(OnIndexOptionsChanged);
            }
        }

        protected override DbObjectNameViewModel CreateNameViewModelInstance()
        {
            return new UniqueKeyNameViewModel();
        }

        protected override IBindingList CreateColumnsList()
        {
            return new BindingList<ConstraintColumnViewModel>();
        }

        protected override DbConstraintColumnViewModel CreateColumnViewModelInstance()
        {
            return new ConstraintColumnViewModel();
        }

        private void OnIndexTypeChanged(IDbIndex index)
        {
            OnPropertyChanged("IndexType");
        }

        private void OnIndexOptionsChanged(IDbIndex index)
        {
            OnPropertyChanged("IndexOptions");
        }

        private void OnStorageOptionsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("StorageOptions");
        }

        private bool IndexOptionsEventFilter(object sender, IDbIndex index)
        {
            // Ignores events this model sent itself, null indexes, and indexes other than the one
            // found by a fresh lookup, compared by reference.
            return sender != this && index != null && index == GetRelationalIndex();
        }
    }
}
