using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using Devart.Shell.Controls;
using SqlIndexEditor;
namespace Devart.DbForge.DbObjects.SqlServer
{
  public class SqlRelationalIndexOptionsView : SqlIndexOptionsView
  {
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="SqlRelationalIndexOptionsView"/> class.
    /// </summary>
    public SqlRelationalIndexOptionsView()
      : base()
    {
      InitializeComponent();
      CreateExpressionFilterRow();
      CreateFilterCategoryRow();
      InitCategories();
      CreateRowEditors();
    }
    /// <summary>
    /// Gets or sets the name of the expression property.
    /// </summary>
    /// <value>The name of the expression property.</value>
    protected string ExpressionPropertyName { get; set; }
    /// <summary>
    /// Gets or sets the name of the filter category grid row.
    /// </summary>
    /// <value>The name of the filter category grid row.</value>
    protected string FilterCategoryGridRowName { get; private set; }
    #endregion Constructor

    #region Protected methods

    #region CreateViewModelInstance Method
    /// <summary>
    /// Creates the view model instance.
    /// </summary>
    /// <returns>The created view model.</returns>
    protected override DbObjectViewModel CreateViewModelInstance()
    {
      return new SqlIndexViewModel();
    }
    #endregion CreateViewModelInstance Method

    #region GetRowsToDisplay Method
    /// <summary>
    /// Gets the rows to display.
    /// </summary>
    /// <returns>The list of rows to display.</returns>
    protected override List<string> GetRowsToDisplay()
    {
      List<string> rowsToDisplay = new List<string>();
      // options
      rowsToDisplay.Add(AutoRecomputeStatisticsPropertyName);
      rowsToDisplay.Add(IgnoreDuplicateValuesPropertyName);
      rowsToDisplay.Add(AllowPageLocksPropertyName);
      rowsToDisplay.Add(AllowRowLocksPropertyName);
      rowsToDisplay.Add(AllowOnlineDmlProcessingPropertyName);
      rowsToDisplay.Add(MaximumDegreeOfParallelismPropertyName);
      rowsToDisplay.Add(FillFactorPropertyName);
      rowsToDisplay.Add(PadIndexPropertyName);
      rowsToDisplay.Add(SortInTempDbPropertyName);
      // filter
      rowsToDisplay.Add(ExpressionPropertyName);
      return rowsToDisplay;
    }
    #endregion GetRowsToDisplay Method

    #region IsRowEditable Method
    /// <summary>
    /// Determines whether the specified row is editable.
    /// </summary>
    /// <param name="rowName">Name of the row.</param>
    /// <returns>true if the specified row is editable; otherwise, false.</returns>
    protected override bool IsRowEditable(string rowName)
    {
      bool result = base.IsRowEditable(rowName);
      if (rowName == ExpressionPropertyName)
      {
        result &= GetConcreteViewModel().SupportsPartitionStatistics();
      }
      return result;
    }
    #endregion IsRowEditable Method

    #endregion Protected methods

    #region Private methods

    #region CreateFilterCategoryRow Method
    /// <summary>
    /// Creates the filter category row.
    /// </summary>
    private void CreateFilterCategoryRow()
    {
      FilterCategoryGridRowName = CategoryRowPrefix + "Filter";
    }
    #endregion CreateFilterCategoryRow Method

    #region CreateExpressionFilterRow Method
    /// <summary>
    /// Creates the expression filter row.
    /// </summary>
    private void CreateExpressionFilterRow()
    {
      using (SqlIndexViewModel viewModel = new SqlIndexViewModel())
      {
        ExpressionPropertyName = "Filter";
      }
    }
    #endregion CreateExpressionFilterRow Method

    #region CreateRowEditors Method
    /// <summary>
    /// Creates the row editors.
    /// </summary>
    private void CreateRowEditors()
    {
      this.RowEditors.Add(ExpressionPropertyName, this.riExpression);
    }
    #endregion CreateRowEditors Method

    #region InitCategories Method
    /// <summary>
    /// Initializes the categories.
    /// </summary>
    private void InitCategories()
    {
      this.RowCaptions.Add(FilterCategoryGridRowName, MsSqlSR.IndexOption_CategoryFilter);
      this.RowCaptions.Add(ExpressionPropertyName, MsSqlSR.IndexOption_Expression);
    }
    #endregion InitCategories Method

    #region Dispose Method
    /// <summary>
    /// Releases all resources used by this Component.
    /// </summary>
    /// <param name="disposing">True if this method is called within a call to Dispose().</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion Dispose Method

    #region InitializeComponent Method
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.riExpression = new RepositoryItemMemoPopupEdit();
      ((ISupportInitialize)(this.riExpression)).BeginInit();
      this.SuspendLayout();
      // 
      // riExpression
      //
      this.riExpression.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis) });
      this.riExpression.Name = "riExpression";
      this.riExpression.TextEditStyle = TextEditStyles.Standard;
      // 
      // SqlRelationalIndexOptionsView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "SqlRelationalIndexOptionsView";
      this.Size = new System.Drawing.Size(342, 668);
      ((ISupportInitialize)(this.riExpression)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion InitializeComponent Method

    /// <summary>
    /// An instance of <see cref="System.ComponentModel.IContainer"/> class providing functionality
    /// for containers.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// An instance of <see cref="Devart.Shell.Controls.RepositoryItemMemoPopupEdit"/> class providing
    /// functionality for multi-line text editing.
    /// </summary>
    private RepositoryItemMemoPopupEdit riExpression;
    /// <summary>
    /// Gets the specific view model.
    /// </summary>
    /// <returns>Specific <see cref="SqlIndexViewModel"/> view model.</returns>
    private SqlIndexViewModel GetConcreteViewModel()
    {
      return (SqlIndexViewModel)this.ViewModel;
    }
    #endregion Private methods
  }
}
