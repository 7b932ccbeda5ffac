/*
 * Shows a table's index list in the first pane of scMain and the selected index's details in the
 * second, driven by shell events. A selection-changed event loads the published view model into
 * the detail host and expands the split; a selection-lost event clears the host and collapses it
 * again, which is the state the constructor starts in.
 */
using System;
using System.Linq;
using Devart.Shell;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using SqlIndexViewModels;

namespace Devart.DbForge.DbObjects.SqlServer
{
	public partial class SqlTableIndexesEditorPage : MvvmEditorPage, IDbObjectSelectable
	{
		public void Select(IDbObject dbObject)
		{
			this.indexesView.Select(dbObject);
		}		

		protected override void SubscribeEvents(bool subscribe)
		{
			base.SubscribeEvents(subscribe);

			if (subscribe)
			{
				ServiceManager.Events.GetEvent<DbObjectEditorSelectedIndexViewModelChanged>().Subscribe(
					OnIndexChanged, DefaultEventFilter);
				ServiceManager.Events.GetEvent<DbObjectEditorIndexSelectionLost>().Subscribe(
					OnIndexLostSelectionChanged, DefaultEventFilter);
			}
			else
			{
				ServiceManager.Events.GetEvent<DbObjectEditorSelectedIndexViewModelChanged>().Unsubscribe(OnIndexChanged);
				ServiceManager.Events.GetEvent<DbObjectEditorIndexSelectionLost>().Unsubscribe(OnIndexLostSelectionChanged);
			}
		}

		private void OnIndexChanged(DbIndexViewModel indexViewModel)
		{
			// The cast requires the published model to be a SqlIndexViewModel; any other
			// DbIndexViewModel subtype throws InvalidCastException here.
			this.indexView.SetViewModel((SqlIndexViewModel)indexViewModel);
			this.ShowIndexView(true);
		}

		private void OnIndexLostSelectionChanged(IDbObject index)
		{
			this.indexView.SetViewModel(null);
			this.ShowIndexView(false);
		}

		private void ShowIndexView(bool show)
		{
			this.scMain.Collapsed = !show;
		}

		protected override void UpdateAutoScrollMinSize()
		{
			base.UpdateAutoScrollMinSize();
		}

		private void RetranslateUI()
		{
			this.lbSeparator.Text = SqlObjectEditorsRes.SqlTableIndexesEditorPage_lbSeparator_Text;
		}
	}
}
