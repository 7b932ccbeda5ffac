using System;
using Devart.DbForge.DbEditors.ViewModel;

namespace Devart.DbForge.DbEditors
{
	/// <summary>
	/// The view model of a view's query in the designer: the view's SQL, its connection and database, and the action that
	/// loads the designer whenever the view or its SQL changes.
	/// </summary>
	internal class DbViewViewModel : DbViewSqlViewModel
	{
		public void SetDesignAction(Action designAction)
		{
			SqlChangedCallback = designAction;
		}

		public IDataConnectionSupport GetConnectionSupport()
		{
			return ViewConnectionSupport;
		}

		public string GetDatabase()
		{
			return ViewOwner;
		}
	}
}
