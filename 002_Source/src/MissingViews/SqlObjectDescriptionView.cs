using App.Comments;
using Devart.DbForge.DbObjects;

namespace DescriptionViews
{
	/// <summary>
	/// The description (MS_Description) of a SQL Server object in a page's header.
	/// </summary>
	internal class SqlObjectDescriptionView : DbObjectCommentView
	{
		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new SqlObjectCommentViewModel();
		}
	}
}
