/*
 * Base view for editing a constraint. It creates a DbConstraintViewModel as its view model,
 * exposes that model with its specific type, and gives the table that owns the edited object.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Devart.DbForge.DbObjects
{
  public class DbConstraintView : DbObjectView
  {
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Constructor
    /// </summary>
    public DbConstraintView()
      : base()
    {
      InitializeComponent();
    }

    protected DbConstraintViewModel ConstraintViewModel
    {
      get { return (DbConstraintViewModel)ViewModel; }
    }

    protected IDbTable Table
    {
      get
      {
        // With no object loaded this returns null; otherwise the owner is cast to IDbTable, and
        // the cast throws if the owner is not a table.
        if (DbObject != null)
        {
          return (IDbTable)DbObject.OwnerObject;
        }
        else
        {
          return null;
        }
      }
    }
    
    protected override DbObjectViewModel CreateViewModelInstance()
    {
      return new DbConstraintViewModel();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = AutoScaleMode.Font;
    }
  }
}
