using Devart.DbForge.DbObjects;
using TableColumnViewModels;

namespace TableColumnsViews
{
	/// <summary>
	/// The columns grid of a SQL Server table's General page.
	/// </summary>
	internal class TableColumnsEditView : DbTableColumnsView
	{
		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new TableColumnsViewModel();
		}
	}
}
