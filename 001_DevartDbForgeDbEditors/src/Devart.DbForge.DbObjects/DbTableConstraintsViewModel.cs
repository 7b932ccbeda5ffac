/*
 * Keeps a table's constraint collection and the Items list of constraint view models in step.
 * AddConstraint and DeleteConstraint change both lists, publish added or removed events and
 * maintain table.PrimaryKey, while the event handlers add or drop items for changes announced
 * elsewhere. Virtual hooks let derived classes choose which types count as primary, which
 * constraints get a companion index and which adds are allowed. Items must stay position-aligned
 * with Table.Constraints, because deletion removes the same index from both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
	public class DbTableConstraintsViewModel : DbObjectCollectionViewModel
	{
		#region Properties

		protected override IDbObjectCollection TargetCollection
		{
			get
			{
				return ((IDbTable)DbObject).Constraints;
			}
		}

		protected DbTable Table
		{
			get
			{
				return (DbTable)DbObject;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Only "Primary" is restricted: it is allowed while the table holds no constraint whose
		/// Type is "Primary", and refused when DbObject is not a DbTable. Every other type returns
		/// true.
		/// </summary>
		public virtual bool AllowAddConstraint(string constraintType)
		{
			if (constraintType == "Primary")
			{
				DbTable table = this.DbObject as DbTable;
				if (table != null)
				{
					return table.Constraints.Cast<IDbConstraint>().FirstOrDefault(constraint => constraint.Type == "Primary") == null;
				}
				return false;
			}
			return true;
		}

		public virtual bool IsConstraintSupported(string constraintType)
		{
			return true;
		}

		public virtual string GetPrimaryKeyObjectType(IDbObject primaryKey)
		{
			return "Primary";
		}

		public void AddConstraint(string constraintType)
		{
			// The check runs before anything is created, so a rejected add leaves the table and
			// Items unchanged.
			if (IsPrimaryType(constraintType) && Table.PrimaryKey != null)
				throw new MessageException(DbErrorsRes.PrimaryKeyAlreadyExists);

			var constraint = CreateConstraint(constraintType);
			// The companion index is built before the constraint joins the table; the base hook
			// returns null, so no index is added.
			var index = CreateRelatedIndex(constraint, constraintType);
			Table.Constraints.Add(constraint);

			ServiceManager.Events.GetEvent<DbConstraintAddedEvent>().Publish(this, constraint);
			if (index != null)
			{
				Table.Indexes.Add(index);
				ServiceManager.Events.GetEvent<DbIndexAddedEvent>().Publish(index);
			}

			var table = Table;
			// Both "Primary" and "HashPrimaryKey" become the primary key, and the cast expects
			// CreateConstraint to return a DbUniqueKey for them.
			if (constraintType == "Primary" || constraintType == "HashPrimaryKey")
			{
				if (table != null)
					table.PrimaryKey = (DbUniqueKey)constraint;
			}

			// Appended last, matching the constraint's position at the end of Table.Constraints.
			DbObjectViewModel viewModel = this.CreateViewModel(constraint);
			viewModel.DbObject = constraint;
			Items.Add(viewModel);
		}

		public virtual void DeleteConstraint(int index)
		{
			DbConstraintViewModel viewModel = (DbConstraintViewModel)Items[index];
			IDbConstraint constraint = (IDbConstraint)viewModel.DbObject;
			// Check and default constraints keep their columns; for the others, columns are
			// removed from the front through the view model until none remain.
			if (constraint.ObjectType != "CheckConstraint" && constraint.ObjectType != "DefaultConstraint")
			{
				while (viewModel.Columns.Count > 0)
				{
					viewModel.RemoveColumn(0);
				}
			}

			// Both lists drop the same position, which relies on them being aligned.
			Table.Constraints.RemoveAt(index);
			Items.RemoveAt(index);

			ServiceManager.Events.GetEvent<DbConstraintRemovedEvent>().Publish(this, constraint);

			var table = Table;
			if (table != null)
			{
				    // PrimaryKey is cleared only when it is no longer found in Constraints, which
				    // happens when the removed constraint was the key.
				    if (table.PrimaryKey != null && table.Constraints.IndexOf(table.PrimaryKey) <= -1)
						table.PrimaryKey = null;
			}
		}

		protected virtual IDbConstraint CreateConstraint(string constraintType)
		{
			IDbConstraint constraint = Table.CreateConstraint(constraintType);
			// New constraints are marked IsNotCreated, and foreign keys start with the delete rule
			// "NO ACTION".
			constraint.IsNotCreated = true;
			if (constraintType == "ForeignKey")
			{
				((DbForeignKey)constraint).DeleteRule = "NO ACTION";
			}
			return constraint;
		}

		protected virtual IDbIndex CreateRelatedIndex(IDbConstraint constraint, string constraintType)
		{
			return null;
		}

		protected virtual bool IsPrimaryType(string constraintType)
		{
			return constraintType == "Primary";
		}

		protected override void SubscribeEvents(bool subscribe)
		{
			base.SubscribeEvents(subscribe);
			if (subscribe)
			{
				ServiceManager.Events.GetEvent<DbConstraintAddedEvent>().Subscribe(OnConstraintAdded, DefaultEventFilter);
				ServiceManager.Events.GetEvent<DbConstraintRemovedEvent>().Subscribe(OnConstraintRemoved, DefaultEventFilter);
			}
			else
			{
				ServiceManager.Events.GetEvent<DbConstraintAddedEvent>().Unsubscribe(OnConstraintAdded);
				ServiceManager.Events.GetEvent<DbConstraintRemovedEvent>().Unsubscribe(OnConstraintRemoved);
			}
		}

		protected override DbObjectViewModel CreateViewModelInstance(IDbObject item)
		{
			return new DbConstraintViewModel();
		}

		protected override IBindingList CreateItemsList()
		{
			return new BindingList<DbConstraintViewModel>();
		}

		#endregion

		#region Event handlers

		void OnConstraintAdded(IDbConstraint constraint)
		{
			DbObjectViewModel viewModel = this.CreateViewModel(constraint);
			viewModel.DbObject = constraint;
			Items.Add(viewModel);
		}

		void OnConstraintRemoved(IDbConstraint constraint)
		{
			var viewModel = Items.Cast<DbConstraintViewModel>().FirstOrDefault(item => item.DbObject == constraint);
			if (viewModel == null)
				return; //possibly removed by this view model, so it is already deleted from the items.
			Items.Remove(viewModel);
		}

		#endregion
	}
}
