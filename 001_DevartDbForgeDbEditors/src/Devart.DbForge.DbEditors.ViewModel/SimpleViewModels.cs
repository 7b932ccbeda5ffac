/*
 * Exposes a database view's SQL text, owner and connection support for binding, caching the DbView
 * taken from DbObject whenever the bound object changes. Setting the SQL writes it to the view,
 * publishes DbViewSqlChangedEvent and raises a property change. While subscribed, any such event
 * passing DefaultEventFilter, and each DbObject change, invokes the optional SqlChangedCallback.
 */
using System;

using Devart.DbForge.DbObjectModels;
using Devart.Shell;


using Devart.DbForge.DbObjects;

namespace Devart.DbForge.DbEditors.ViewModel
{
	class DbViewSqlViewModel : DbObjectViewModel
	{
		public string SqlValue
		{
			get
			{
				return this.View != null ? View.Sql : null;
			}
			set
			{
				// Equal values are skipped, so assigning the current SQL publishes no event and
				// raises no notification.
				if (View.Sql != value)
				{
					View.Sql = value;
					ServiceManager.Events.GetEvent<DbViewSqlChangedEvent>().Publish(this, View);
					OnPropertyChanged("SqlValue");
				}
			}
		}
		private Action sqlChangedCallback;
		public System.Action SqlChangedCallback
		{
			get
			{
				return sqlChangedCallback;
			}
			set
			{
				sqlChangedCallback = value;
			}
		}
		public string ViewOwner
		{
			get
			{
				return this.View != null ? View.Owner : null;
			}
		}
		public IDataConnectionSupport ViewConnectionSupport
		{
			get
			{
				return this.View != null ? View.ConnectionSupport : null;
			}
		}
		private Devart.DbForge.DbObjects.DbView view;
		private DbView View
		{
			get
			{
				return view;
			}
			set
			{
				view = value;
			}
		}
		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();
			// The as cast leaves View null when DbObject is not a DbView, and the getters then
			// return null.
			View = this.DbObject as Devart.DbForge.DbObjects.DbView;
			if (SqlChangedCallback != null)
				SqlChangedCallback();
		}
		protected override void SubscribeEvents(bool subscribe)
		{
			base.SubscribeEvents(subscribe);
			if (subscribe)
				ServiceManager.Events.GetEvent<DbViewSqlChangedEvent>().Subscribe(OnViewSqlChanged, DefaultEventFilter);
			else
				ServiceManager.Events.GetEvent<DbViewSqlChangedEvent>().Unsubscribe(OnViewSqlChanged);
		}
		/// <summary>
		/// The callback takes no arguments and changedView is not passed on, so the receiver must
		/// re-read SqlValue itself.
		/// </summary>
		private void OnViewSqlChanged(IDbObject changedView)
		{
			if (SqlChangedCallback != null)
				SqlChangedCallback();
		}
	}
}
