/*
 * Keeps a bindable list of statistics view models in step with the statistics collection of a SQL
 * Server table or view. OnDbObjectChanged finds the owner and its collection. Adding and removing
 * change the model collection and Items together, so their indexes stay aligned. A subscribed
 * removal event also drops the matching item from Items.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;
using ExternalModels;

namespace StatisticsViews
{
	using SqlStatistics = Devart.DbForge.DbObjects.SqlServer.SqlStatistics;
	internal class StatisticsCollectionViewModel : DbObjectCollectionViewModel
	{
		protected override IDbObjectCollection TargetCollection
		{
			get { return Statistics; }
		}

		private SqlTable Table { get; set; }
		private SqlView View { get; set; }
		private DbObjectCollection Statistics { get; set; }

		public void AddStatistics()
		{
			// The table is used when one is set; otherwise the view is used.
			SqlStatistics stats = Table != null ? Table.CreateStatistics() : View.CreateStatistics();
			// The new statistics object is flagged as not yet created. It is added to the model
			// collection before its view model is added to Items, so both lists end at the same
			// position.
			stats.IsNotCreated = true;
			Statistics.Add(stats);
			DbObjectViewModel vm = CreateViewModel(stats);
			vm.DbObject = stats;
			Items.Add(vm);
		}

		public void RemoveStatisticsAt(int index)
		{
			// Both lists lose the same index, which assumes they are in the same order.
			Statistics.RemoveAt(index);
			Items.RemoveAt(index);
		}

		public bool CanAddStatistics()
		{
			return true;
		}

		public bool CanRemoveStatisticsAt(int index)
		{
			// System statistics cannot be removed.
			return !Statistics[index].IsSystem;
		}

		protected override System.ComponentModel.IBindingList CreateItemsList()
		{
			return new BindingList<StatisticsViewModel>();
		}

		protected override DbObjectViewModel CreateViewModelInstance(IDbObject obj)
		{
			return new StatisticsViewModel();
		}

		protected override void OnDbObjectChanged()
		{
			Table = DbObject as SqlTable;
			View = DbObject as SqlView;
			// This is set before the base call, so TargetCollection already returns the new
			// owner's collection. For any other object it is null.
			Statistics = Table != null ? Table.Statistics : View != null ? View.Statistics : null;

			base.OnDbObjectChanged();
		}

		protected override void SubscribeEvents(bool subscribe)
		{
			base.SubscribeEvents(subscribe);

			if (subscribe)
			{
				ServiceManager.Events.GetEvent<SqlStatisticsRemovedEvent>().Subscribe(OnStatisticsRemoved, DefaultEventFilter);
			}
			else
			{
				ServiceManager.Events.GetEvent<SqlStatisticsRemovedEvent>().Unsubscribe(OnStatisticsRemoved);
			}
		}

		private void OnStatisticsRemoved(SqlStatistics statistics)
		{
			// The item is matched by reference to its statistics object, and nothing changes when
			// no item matches.
			StatisticsViewModel viewModel = Items.Cast<StatisticsViewModel>().FirstOrDefault(vm => vm.DbObject == statistics);
			if (viewModel == null)
				return;
			Items.Remove(viewModel);
		}
	}
}
