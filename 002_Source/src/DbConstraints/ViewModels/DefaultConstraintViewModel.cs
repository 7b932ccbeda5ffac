/*
 * Presents a SQL Server default constraint for editing. Its Condition is read from and written to
 * the underlying SqlDefaultConstraint, and a comment sub-model is created lazily and kept pointed
 * at the same object. Changes to the constraint made elsewhere reach the view through a shell
 * event, which is turned into a Condition change notification.
 */
using System;
using System.Runtime.CompilerServices;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using App.Comments;
using CheckConstraintViews;
using SqlDefaultConstraintEvents;

namespace DbConstraints.ViewModels
{
	internal class DefaultConstraintViewModel : DbConstraintViewModel
	{
		public string Condition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The cast throws if DbObject is not a SqlDefaultConstraint. If DbObject is null,
				// the call on the result fails.
				return GetDefaultConstraint().Condition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Equal values return early, so no change notification is raised.
				if (Condition == value)
				{
					return;
				}
				GetDefaultConstraint().Condition = value;
				OnPropertyChanged("Condition");
			}
		}

		private SqlObjectCommentViewModel commentModel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SqlObjectCommentViewModel GetCommentModel()
		{
			// The sub-model is built only once. It is registered for disposal with this view
			// model, and its Comment changes are re-raised here as this view model's Comment.
			if (commentModel == null)
			{
				commentModel = new SqlObjectCommentViewModel();
				AddDisposableComponent(commentModel);
				TranslatePropertyChange("Comment", commentModel, "Comment");
			}
			return commentModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SqlDefaultConstraint GetDefaultConstraint()
		{
			return (SqlDefaultConstraint)base.DbObject;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();
			// GetCommentModel creates the sub-model here if nothing has requested it yet, so it
			// always follows the current object.
			GetCommentModel().DbObject = base.DbObject;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override DbObjectNameViewModel CreateNameViewModelInstance()
		{
			return new CheckConstraintNameViewModel();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void SubscribeEvents(bool subscribe)
		{
			base.SubscribeEvents(subscribe);
			if (subscribe)
			{
				// Unsubscribe must be called with the same handler. Otherwise this instance would
				// stay referenced by the event after teardown.
				Devart.Shell.ServiceManager.Events.GetEvent<SqlDefaultConstraintSenderEvent>().Subscribe(OnDefaultConstraintChanged, SameReferenceEventFilter);
			}
			else
			{
				Devart.Shell.ServiceManager.Events.GetEvent<SqlDefaultConstraintSenderEvent>().Unsubscribe(OnDefaultConstraintChanged);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDefaultConstraintChanged(SqlDefaultConstraint defaultConstraint)
		{
			// The argument is ignored. Raising the notification makes bindings read Condition
			// again from the object.
			OnPropertyChanged("Condition");
		}
	}
}
