/*
 * Keeps a table's index collection and the Items list of index view models in step. CreateIndex
 * appends to both lists, and DeleteIndex clears the index's columns, then removes the same
 * position from both. Handlers for the index added and removed events mirror changes published
 * elsewhere, such as the companion index a constraint view model adds.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;

using Devart.DbForge.DbObjectModels;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
	public class DbTableIndexesViewModel : DbObjectCollectionViewModel
	{
		#region Properties

		protected override IDbObjectCollection TargetCollection
		{
			get
			{
				return Table.Indexes;
			}
		}

		protected IDbTable Table
		{
			get
			{
				return (IDbTable)DbObject;
			}
		}

		#endregion

		#region Methods

		public void CreateIndex(string indexType, bool? unique = null)
		{
			IDbObject dbObject = Table.CreateIndex(indexType);
			dbObject.IsNotCreated = true;
			Table.Indexes.Add(dbObject);

			var viewModel = this.CreateViewModel(dbObject);
			viewModel.DbObject = dbObject;
			// Uniqueness is set only when the caller supplies it; null leaves the view model's own
			// value.
			if (unique != null)
				((DbIndexViewModel)viewModel).Unique = (bool)unique;

			Items.Add(viewModel);
		}

		public virtual bool AllowDeleteIndex(int index)
		{
			return true;
		}

		public virtual void DeleteIndex(int index)
		{
			DbIndexViewModel viewModel = (DbIndexViewModel)Items[index];
			// Columns are removed front to back through the view model before the index itself
			// goes.
			while (viewModel.Columns.Count > 0)
			{
				viewModel.RemoveColumn(0);
			}

			// No DbIndexRemovedEvent is published here; OnIndexRemoved handles removals announced
			// by other publishers.
			Table.Indexes.RemoveAt(index);
			Items.RemoveAt(index);
		}

		public virtual string GetIndexType(IDbObject dbObject)
		{
			return dbObject.ObjectType;
		}

		protected override void SubscribeEvents(bool subscribe)
		{
			base.SubscribeEvents(subscribe);
			if (subscribe)
			{
				ServiceManager.Events.GetEvent<DbIndexAddedEvent>().Subscribe(OnIndexAdded, DefaultEventFilter);
				ServiceManager.Events.GetEvent<DbIndexRemovedEvent>().Subscribe(OnIndexRemoved, DefaultEventFilter);
			}
			else
			{
				ServiceManager.Events.GetEvent<DbIndexAddedEvent>().Unsubscribe(OnIndexAdded);
				ServiceManager.Events.GetEvent<DbIndexRemovedEvent>().Unsubscribe(OnIndexRemoved);
			}
		}

		protected override System.ComponentModel.IBindingList CreateItemsList()
		{
			return new BindingList<DbIndexViewModel>();
		}

		protected override DbObjectViewModel CreateViewModelInstance(IDbObject item)
		{
			return new DbIndexViewModel();
		}

		#endregion

		#region Event handlers

		void OnIndexAdded(IDbIndex index)
		{
			DbObjectViewModel viewModel = this.CreateViewModel(index);
			viewModel.DbObject = index;
			Items.Add(viewModel);
		}

		void OnIndexRemoved(IDbIndex index)
		{
			var viewModel = Items.Cast<DbIndexViewModel>().FirstOrDefault(item => item.DbObject == index);
			if (viewModel == null)
				return; //possibly removed by this view model, so it is already deleted from the items.
			Items.Remove(viewModel);
		}

		#endregion
	}
}
