/*
 * Shows a table's statistics list beside a detail view that stays disabled until a statistics view
 * model arrives over the shell's event bus. A payload event hands the model to the detail view and
 * enables it; a db-object event clears the model and disables the view again, returning it to the
 * state the designer sets.
 */
using System.Windows.Forms;
using Devart.Shell;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using DbObjectPlainEvents;
using ExternalModels;
using ExternalPayloadEvents;

namespace StatisticsEditors
{
	partial class StatisticsEditorPage : MvvmEditorPage, IDbObjectSelectable
	{
		public void Select(IDbObject dbObject)
		{
			this.statisticsListView.Select(dbObject);
		}

		protected override void SubscribeEvents(bool subscribe)
		{
			base.SubscribeEvents(subscribe);

			if (subscribe)
			{
				ServiceManager.Events.GetEvent<ExternalPayloadEvent>().Subscribe(
					OnTableStatisticsModelLoaded, DefaultEventFilter);
				ServiceManager.Events.GetEvent<DbObjectEvent>().Subscribe(
				    OnDbObjectModelLoadingCanceled, DefaultEventFilter);
			}
			else
			{
				ServiceManager.Events.GetEvent<ExternalPayloadEvent>().Unsubscribe(OnTableStatisticsModelLoaded);
				ServiceManager.Events.GetEvent<DbObjectEvent>().Unsubscribe(OnDbObjectModelLoadingCanceled);
			}
		}

		private void OnTableStatisticsModelLoaded(StatisticsViewModel statisticsViewModel)
		{
			// The model is set before the view is enabled, so the view only becomes usable once it
			// has data to show.
			this.statisticsView.ViewModel = statisticsViewModel;
			this.statisticsView.Enabled = true;
		}

		private void OnDbObjectModelLoadingCanceled(IDbObject dbObj)
		{
			this.statisticsView.ViewModel = null;
			this.statisticsView.Enabled = false;
		}

		private void RetranslateUI()
		{
			this.lbSeparator.Text = SqlObjectEditorsRes.SqlTableStatisticsEditorPage_lbSeparator_Text;
		}
	}
}
