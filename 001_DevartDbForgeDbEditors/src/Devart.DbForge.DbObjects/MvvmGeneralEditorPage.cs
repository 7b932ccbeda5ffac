/*
 * Adds no controls of its own: after the base constructor builds the layout, this constructor only
 * renames and resizes the page, and its Id is always "General".
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Devart.Common;
using Devart.Shell.Common.Utils;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors.Repository;
using Devart.DbForge.DbObjectModels;
using Devart.DbForge;
using Devart.DbForge.UI;
using DevExpress.XtraEditors;

namespace Devart.DbForge.DbObjects
{
  public class MvvmGeneralEditorPage : MvvmEditorPage
  {
    public MvvmGeneralEditorPage()
    {
      InitializeComponent();
    }

    public override string Id
    {
      get { return "General"; }
    }

    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
      this.scMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // GeneralEditorPage
      // 
      this.Name = "GeneralEditorPage";
      this.Size = new System.Drawing.Size(485, 420);

      ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
      this.scMain.ResumeLayout(false);

      this.ResumeLayout(false);
    }
  }
}
