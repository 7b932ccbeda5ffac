using System.Windows.Forms;

using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Devart.Common;
using Devart.DbForge.DbEditors;

namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// Database index editor.
	/// </summary>
	public class DbIndexView : DbObjectView
	{
		#region Fields
		private System.ComponentModel.IContainer components;
		#endregion Fields

		#region Ctors

		public DbIndexView()
		{
			InitializeComponent();
		}
		#endregion Ctors

		/// <summary>
		/// Code that casts ViewModel to DbIndexViewModel relies on this factory returning that
		/// type.
		/// </summary>
		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new DbIndexViewModel();
		}

		#region Disposing
		/// <summary>
		/// Owned components are released only on explicit disposal, not during finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Disposing

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
