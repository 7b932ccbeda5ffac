using System.Windows.Forms;
using Devart.DbForge.DbEditors;
using Devart.Shell;

namespace Devart.DbForge.DbObjects.Controls
{
	/// <summary>
	/// The designer of a view's query on the view editor's Design page: the view's query designer, started while the page
	/// is active and finished when another page is.
	/// </summary>
	internal class QueryDesignView : DbViewQueryDesignView
	{
		/// <summary>The designer's control, which edits the statement.</summary>
		public Control GetSqlEditor()
		{
			return QueryDesigner as Control;
		}

		public void SetIErrorProvider(IErrorProvider errorProvider)
		{
			ErrorProvider = errorProvider;
		}

		public void Activate()
		{
			StartDesign();
		}

		public void Deactivated()
		{
			FinishDesign();
		}
	}
}
