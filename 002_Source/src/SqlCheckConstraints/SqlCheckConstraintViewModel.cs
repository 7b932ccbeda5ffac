/*
 * View model for a SQL Server check constraint that reads and writes the Enabled,
 * not-for-replication and existing-data-check flags directly on the underlying DbObject. Each
 * setter returns early when the value is unchanged and raises property-change notifications.
 * Changing Enabled or NotForReplication recomputes whether CheckExistingData may be edited, and
 * turns it off when editing is not allowed. A comment sub-view model is created on first request
 * and kept pointed at the same DbObject.
 */
using System.Runtime.CompilerServices;
using App.Comments;
using CheckConstraintViews;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;

namespace SqlCheckConstraints
{
    /// <summary>
    /// View model for check constraint editor
    /// </summary>
    internal class SqlCheckConstraintViewModel : DbCheckConstraintViewModel
    {
        /// <summary>
        /// Null until GetOrCreateComment first runs; after that the same instance is reused.
        /// </summary>
        private SqlObjectCommentViewModel _CommentViewModel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public SqlObjectCommentViewModel GetOrCreateComment()
        {
            if (_CommentViewModel == null)
            {
                _CommentViewModel = new SqlObjectCommentViewModel();
                // The null check guards these lines, so registration and Comment change relaying
                // happen only once per instance.
                AddDisposableComponent(_CommentViewModel);
                TranslatePropertyChange("Comment", _CommentViewModel, "Comment");
            }
            return _CommentViewModel;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the constraint is enabled
        /// </summary>
        public override bool Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return TTboaQotag().Enabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Enabled == value)
                    return;
                TTboaQotag().Enabled = value;
                // Example: turning Enabled off makes IsCheckExistingDataEnabled false, so
                // CheckExistingData is forced to false, which sets IsNotTrusted to true.
                if (!IsCheckExistingDataEnabled)
                    CheckExistingData = false;
                // Raised even when the computed value did not change, so bound controls
                // re-evaluate whether the option is editable.
                OnPropertyChanged(nameof(IsCheckExistingDataEnabled));
                OnPropertyChanged(nameof(Enabled));
            }
        }

        /// <summary>
        /// Gets or sets the viewModel's choice in the constraint for replication
        /// </summary>
        public bool NotForReplication
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return TTboaQotag().IsNotForReplication;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (NotForReplication == value)
                    return;
                TTboaQotag().IsNotForReplication = value;
                // Same rule as in Enabled: turning on not-for-replication disables the
                // existing-data check.
                if (!IsCheckExistingDataEnabled)
                    CheckExistingData = false;
                OnPropertyChanged(nameof(IsCheckExistingDataEnabled));
                OnPropertyChanged(nameof(NotForReplication));
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether checking for existing data is enabled.
        /// </summary>
        public bool CheckExistingData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Stored inverted: checking existing data means the constraint is not marked as
                // not trusted.
                return !TTboaQotag().IsNotTrusted;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (CheckExistingData == value)
                    return;
                TTboaQotag().IsNotTrusted = !value;
                OnPropertyChanged(nameof(CheckExistingData));
            }
        }

        /// <summary>
        /// Gets a value that indicates whether <see cref="CheckExistingData" /> option can be changed.
        /// </summary>
        public bool IsCheckExistingDataEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // True only when the constraint is enabled and not marked not-for-replication.
                if (Enabled)
                    return !NotForReplication;
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private SqlCheckConstraint TTboaQotag()
        {
            // Every flag property goes through this cast, which throws InvalidCastException if
            // DbObject is not a SqlCheckConstraint.
            return (SqlCheckConstraint)DbObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override DbObjectNameViewModel CreateNameViewModelInstance()
        {
            return new CheckConstraintNameViewModel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDbObjectChanged()
        {
            base.OnDbObjectChanged();
            // Creates the comment view model if it does not exist yet, so its DbObject always
            // follows the current one.
            GetOrCreateComment().DbObject = DbObject;
        }
    }
}
