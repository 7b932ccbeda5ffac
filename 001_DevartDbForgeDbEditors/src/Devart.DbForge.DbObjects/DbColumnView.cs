/*
 * Provides a WinForms property-grid view for editing one database column's options, built on
 * DbObjectOptionsView. The constructor first builds the designer components and then fills, in
 * order, the row keys, the captions, the custom editors and the category icons. That order
 * matters: captions and editors are keyed by the row names assigned first, and icons are keyed by
 * the category names that InitializeRowCaptions sets. GetRowsToDisplay, IsRowEditable and
 * IsRowVisible shape the grid, and the last two narrow the base class's answer with flags read
 * from the DbColumnViewModel held in ViewModel.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using Devart.Common;
using Devart.Common.ObjectEditorFramework;
using Devart.DbForge.DbObjects;
using Devart.DbForge;

namespace Devart.DbForge.DbObjects
{
  public class DbColumnView : DbObjectOptionsView
  {
    #region Fields

    /// <summary>
    /// Container released in Dispose when it is non-null.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Data type picker. Typed text is disabled and null input is not allowed, so a value can only
    /// come from the list, which QueryPopUp loads each time the list opens.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riDataTypeCombo;
    /// <summary>
    /// Length editor with an integer mask, limited to 1 through int.MaxValue, so zero and negative
    /// lengths cannot be entered through it.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riLengthSpin;
    /// <summary>
    /// Precision editor with an integer mask and an upper bound of int.MaxValue. No lower bound is
    /// set here.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riPrecisionSpin;
    /// <summary>
    /// Scale editor, configured like the precision spin: integer mask, maximum int.MaxValue, no
    /// minimum set here.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riScaleSpin;
    /// <summary>
    /// Popup memo editor assigned to the Comment row.
    /// </summary>
    private Devart.Shell.Controls.RepositoryItemMemoPopupEdit riComment;
    /// <summary>
    /// Row keys for the column's properties. They are the strings matched in IsRowEditable and
    /// IsRowVisible and used as keys in RowCaptions and RowEditors.
    /// </summary>
    private string columnNameGridRowName;
    private string columnDataTypeNameGridRowName;
    private string columnCommentGridRowName;
    private string columnDefaultValueGridRowName;
    private string columnNotNullGridRowName;
    private string columnUniqueGridRowName;
    private string columnIsPrimaryGridRowName;
    private string columnComputedGridRowName;
    private string columnPersistedGridRowName;
    private string columnComputeExpressionGridRowName;
    private string columnPrecisionGridRowName;
    private string columnScaleGridRowName;
    private string columnLengthGridRowName;
    /// <summary>
    /// Category row keys, built from CategoryRowPrefix in InitializeRowCaptions. They get captions
    /// and icons but are not returned by GetRowsToDisplay.
    /// </summary>
    private string mainCategoryGridRowName;
    private string dataTypeCategoryGridRowName;
    private string computedCategoryGridRowName;
    private string miscellaneousCategoryGridRowName;
    
    #endregion
    
    #region Properties
    /// <summary>
    /// Each row-key property has a protected getter and a private setter, so subclasses can read
    /// the keys but only this class assigns them.
    /// </summary>
    protected string ColumnNameGridRowName
    {
      get
      {
        return this.columnNameGridRowName;
      }
      private set
      {
        this.columnNameGridRowName = value;
      }
    }

    protected string ColumnDataTypeNameGridRowName
    {
      get
      {
        return this.columnDataTypeNameGridRowName;
      }
      private set
      {
        this.columnDataTypeNameGridRowName = value;
      }
    }

    protected string ColumnCommentGridRowName
    {
      get
      {
        return this.columnCommentGridRowName;
      }
      private set
      {
        this.columnCommentGridRowName = value;
      }
    }

    protected string ColumnDefaultValueGridRowName
    {
      get
      {
        return this.columnDefaultValueGridRowName;
      }
      private set
      {
        this.columnDefaultValueGridRowName = value;
      }
    }

    protected string ColumnNotNullGridRowName
    {
      get
      {
        return this.columnNotNullGridRowName;
      }
      private set
      {
        this.columnNotNullGridRowName = value;
      }
    }

    protected string ColumnUniqueGridRowName
    {
      get
      {
        return this.columnUniqueGridRowName;
      }
      private set
      {
        this.columnUniqueGridRowName = value;
      }
    }

    protected string ColumnIsPrimaryGridRowName
    {
      get
      {
        return this.columnIsPrimaryGridRowName;
      }
      private set
      {
        this.columnIsPrimaryGridRowName = value;
      }
    }

    protected string ColumnComputedGridRowName
    {
      get
      {
        return this.columnComputedGridRowName;
      }
      private set
      {
        this.columnComputedGridRowName = value;
      }
    }

    protected string ColumnPersistedGridRowName
    {
      get
      {
        return this.columnPersistedGridRowName;
      }
      private set
      {
        this.columnPersistedGridRowName = value;
      }
    }

    protected string ColumnComputeExpressionGridRowName
    {
      get
      {
        return this.columnComputeExpressionGridRowName;
      }
      private set
      {
        this.columnComputeExpressionGridRowName = value;
      }
    }

    protected string ColumnPrecisionGridRowName
    {
      get
      {
        return this.columnPrecisionGridRowName;
      }
      private set
      {
        this.columnPrecisionGridRowName = value;
      }
    }
    
    protected string ColumnScaleGridRowName
    {
      get
      {
        return this.columnScaleGridRowName;
      }
      private set
      {
        this.columnScaleGridRowName = value;
      }
    }
    
    protected string ColumnLengthGridRowName
    {
      get
      {
        return this.columnLengthGridRowName;
      }
      private set
      {
        this.columnLengthGridRowName = value;
      }
    }

    protected string MainCategoryGridRowName
    {
      get
      {
        return this.mainCategoryGridRowName;
      }
      private set
      {
        this.mainCategoryGridRowName = value;
      }
    }

    protected string DataTypeCategoryGridRowName
    {
      get
      {
        return this.dataTypeCategoryGridRowName;	
      }
      private set
      {
        this.dataTypeCategoryGridRowName = value;
      }
    }

    protected string ComputedCategoryGridRowName
    {
      get
      {
        return this.computedCategoryGridRowName;
      }
      private set
      {
        this.computedCategoryGridRowName = value;
      }
    }

    protected string MiscellaneousCategoryGridRowName
    {
      get
      {
        return this.miscellaneousCategoryGridRowName;
      }
      private set
      {
        this.miscellaneousCategoryGridRowName = value;
      }
    }

    /// <summary>
    /// Returns null when ViewModel is not a DbColumnViewModel. The overrides below dereference it
    /// without a check, so they depend on the instance from CreateViewModelInstance.
    /// </summary>
    protected DbColumnViewModel ColumnViewModel
    {
      get
      {
        return ViewModel as DbColumnViewModel;
      }
    }
    
    #endregion
    #region Constructors

    /// <summary>
    /// InitializeRowNames must run before the other three initializers, because they pass the
    /// row-name properties as dictionary keys and those are null until assigned.
    /// </summary>
    public DbColumnView()
    {
      this.InitializeComponent();

      this.InitializeRowNames();
      this.InitializeRowCaptions();
      this.InitializeRowEditors();
      this.InitializeRowImages();
    }
    
    #endregion
    #region Methods

    #region Protected
    
    /// <summary>
    /// Returns the thirteen property rows, from Name through DefaultValue. The four category rows
    /// are not in this list.
    /// </summary>
    protected override List<string> GetRowsToDisplay()
    {
      return new List<string>
          {
            ColumnNameGridRowName,
            ColumnDataTypeNameGridRowName,
            ColumnLengthGridRowName,
            ColumnPrecisionGridRowName,
            ColumnScaleGridRowName,
            ColumnNotNullGridRowName,
            ColumnUniqueGridRowName,
            ColumnIsPrimaryGridRowName,
            ColumnComputedGridRowName,
            ColumnPersistedGridRowName,
            ColumnComputeExpressionGridRowName,
            ColumnCommentGridRowName,
            ColumnDefaultValueGridRowName,
          };
    }

    /// <summary>
    /// Starts from the base class's answer and ANDs in one view-model flag for the matching row, so
    /// a row is editable only when both allow it. For example, base true and IsLengthEnabled false
    /// gives false for the Length row. The Computed row has no check here and keeps the base
    /// result.
    /// </summary>
    protected override bool IsRowEditable(string rowName)
    {
      // Every comparison below is ordinal string equality against the keys set in
      // InitializeRowNames.
      bool isEnabled = base.IsRowEditable(rowName);

      if (rowName == ColumnNameGridRowName)
      {
        isEnabled &= ColumnViewModel.IsNameEnabled;
      }

      if (rowName == ColumnIsPrimaryGridRowName)
      {
        isEnabled &= ColumnViewModel.IsPrimaryEnabled;
      }

      if (rowName == ColumnNotNullGridRowName)
      {
        isEnabled &= ColumnViewModel.IsNotNullEnabled;
      }

      if (rowName == ColumnDataTypeNameGridRowName)
      {
        isEnabled &= ColumnViewModel.IsDataTypeEnabled;
      }

      if (rowName == ColumnDefaultValueGridRowName)
      {
        isEnabled &= ColumnViewModel.IsDefaultValueEnabled;
      }

      if (rowName == ColumnCommentGridRowName)
      {
        isEnabled &= ColumnViewModel.IsCommentEnabled;
      }

      if (rowName == ColumnUniqueGridRowName)
      {
        isEnabled &= ColumnViewModel.IsUniqueEnabled;
      }

      if (rowName == ColumnLengthGridRowName)
      {
        isEnabled &= ColumnViewModel.IsLengthEnabled;
      }

      if (rowName == ColumnPrecisionGridRowName)
      {
        isEnabled &= ColumnViewModel.IsPrecisionEnabled;
      }

      if (rowName == ColumnScaleGridRowName)
      {
        isEnabled &= ColumnViewModel.IsScaleEnabled;
      }

      // Persisted and ComputeExpression share a single flag, so both rows are enabled or disabled
      // together.
      if (rowName == ColumnPersistedGridRowName ||
          rowName == ColumnComputeExpressionGridRowName)
      {
        isEnabled &= ColumnViewModel.IsComputedOptionsEnabled;
      }

      return isEnabled;
    }

    /// <summary>
    /// Hides the three computed-column rows together when IsComputedVisible is false. Every other
    /// row keeps the base visibility.
    /// </summary>
    protected override bool IsRowVisible(string rowName)
    {
      bool isVisible = base.IsRowVisible(rowName);

      // Computed itself is included here but not in the editability check above, so its visibility
      // follows the view model while its editability follows only the base class.
      if (rowName == ColumnComputedGridRowName ||
          rowName == ColumnComputeExpressionGridRowName ||
          rowName == ColumnPersistedGridRowName)
      {
        isVisible &= ColumnViewModel.IsComputedVisible;
      }

      return isVisible;
    }

    /// <summary>
    /// Supplies the concrete view model type that the ColumnViewModel property casts back to.
    /// </summary>
    protected override DbObjectViewModel CreateViewModelInstance()
    {
      return new DbColumnViewModel();
    }

    #endregion

    #region Private

    /// <summary>
    /// Assigns the fixed key strings that identify each property row in the grid's dictionaries and
    /// in the visibility and editability checks.
    /// </summary>
    private void InitializeRowNames()
    {
      using (var model = new DbColumnViewModel())
      {
        this.ColumnNameGridRowName = "Name";
        this.ColumnDataTypeNameGridRowName = "DataTypeName";
        this.ColumnCommentGridRowName = "Comment";
        this.ColumnDefaultValueGridRowName = "DefaultValue";
        this.ColumnNotNullGridRowName = "NotNull";
        this.ColumnUniqueGridRowName = "Unique";
        this.ColumnIsPrimaryGridRowName = "IsPrimary";
        this.ColumnComputedGridRowName = "Computed";
        this.ColumnPersistedGridRowName = "Persisted";
        this.ColumnComputeExpressionGridRowName = "ComputeExpression";
        this.ColumnPrecisionGridRowName = "Precision";
        this.ColumnScaleGridRowName = "Scale";
        this.ColumnLengthGridRowName = "Length";
      }
    }

    /// <summary>
    /// Category keys get CategoryRowPrefix in front so they cannot collide with property row keys
    /// such as Computed, which exists both as a category and as a row. Caption texts come from the
    /// DbEditorsSR resources.
    /// </summary>
    private void InitializeRowCaptions()
    {
      this.MiscellaneousCategoryGridRowName = CategoryRowPrefix + "Miscellaneous";
      this.MainCategoryGridRowName = CategoryRowPrefix + "Main";
      this.DataTypeCategoryGridRowName = CategoryRowPrefix + "DataType";
      // The Computed category key is the prefix plus "Computed". That stays distinct from the
      // plain "Computed" property row key unless the prefix is empty.
      this.ComputedCategoryGridRowName = CategoryRowPrefix + "Computed";

      this.RowCaptions.Add(MainCategoryGridRowName, DbEditorsSR.ColumnViewCategoryMain);
      this.RowCaptions.Add(DataTypeCategoryGridRowName, DbEditorsSR.ColumnViewCategoryDataType);
      this.RowCaptions.Add(ComputedCategoryGridRowName, DbEditorsSR.ColumnViewCategoryComputed);
      this.RowCaptions.Add(MiscellaneousCategoryGridRowName, DbEditorsSR.ColumnViewCategoryMiscellaneous);
      this.RowCaptions.Add(ColumnNameGridRowName, DbEditorsSR.ColumnViewName);
      this.RowCaptions.Add(ColumnUniqueGridRowName, DbEditorsSR.ColumnViewUnique);
      this.RowCaptions.Add(ColumnIsPrimaryGridRowName, DbEditorsSR.ColumnViewPrimary);
      this.RowCaptions.Add(ColumnDataTypeNameGridRowName, DbEditorsSR.ColumnViewDataType);
      this.RowCaptions.Add(ColumnLengthGridRowName, DbEditorsSR.ColumnViewLength);
      this.RowCaptions.Add(ColumnPrecisionGridRowName, DbEditorsSR.ColumnViewPrecision);
      this.RowCaptions.Add(ColumnScaleGridRowName, DbEditorsSR.ColumnViewScale);
      this.RowCaptions.Add(ColumnComputedGridRowName, DbEditorsSR.ColumnViewComputed);
      this.RowCaptions.Add(ColumnPersistedGridRowName, DbEditorsSR.ColumnViewPersisted);
      this.RowCaptions.Add(ColumnComputeExpressionGridRowName, DbEditorsSR.ColumnViewComputeExpression);
      this.RowCaptions.Add(ColumnNotNullGridRowName, DbEditorsSR.ColumnViewNotNull);
      this.RowCaptions.Add(ColumnDefaultValueGridRowName, DbEditorsSR.ColumnViewDefault);
      this.RowCaptions.Add(ColumnCommentGridRowName, DbEditorsSR.ColumnViewComment);
    }

    /// <summary>
    /// Only these five rows get a custom repository editor. The other rows fall back to whatever
    /// editor the base class chooses.
    /// </summary>
    private void InitializeRowEditors()
    {
      this.RowEditors.Add(ColumnDataTypeNameGridRowName, this.riDataTypeCombo);
      this.RowEditors.Add(ColumnLengthGridRowName, this.riLengthSpin);
      this.RowEditors.Add(ColumnPrecisionGridRowName, this.riPrecisionSpin);
      this.RowEditors.Add(ColumnScaleGridRowName, this.riScaleSpin);
      this.RowEditors.Add(ColumnCommentGridRowName, this.riComment);
    }

    /// <summary>
    /// Icons are assigned only to the four category rows and are stored as int values of the Icons
    /// members.
    /// </summary>
    private void InitializeRowImages()
    {
      this.RowImages.Add(MainCategoryGridRowName, (int) Icons.FilterXpCommon);
      this.RowImages.Add(DataTypeCategoryGridRowName, (int) Icons.DataType16);
      this.RowImages.Add(ComputedCategoryGridRowName, (int) Icons.Calculator16x16);
      this.RowImages.Add(MiscellaneousCategoryGridRowName, (int) Icons.Miscellaneous16);
    }

    /// <summary>
    /// Runs each time the data type list is about to open, so the choices reflect the view model's
    /// current state rather than a list fixed at construction.
    /// </summary>
    private void riDataTypeCombo_QueryPopUp(object sender, CancelEventArgs e)
    {
      ComboBoxEdit comboBoxEdit = (ComboBoxEdit)sender;

      // Clearing first keeps repeated openings from appending duplicate entries. The list is then
      // rebuilt from GetAvailableColumnDataTypes.
      comboBoxEdit.Properties.Items.Clear();
      comboBoxEdit.Properties.Items.AddRange(ColumnViewModel.GetAvailableColumnDataTypes().ToArray());
    }
        
    #endregion
    #region Dispose

    /// <summary>
    /// Disposes the designer container only on explicit disposal and only when it was created, then
    /// always lets the base class release its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion
    #region Component

    // Required method for Designer support - do not modify 
    // the contents of this method with the code editor.
    
    private void InitializeComponent()
    {
      this.riDataTypeCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.riLengthSpin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
      this.riPrecisionSpin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
      this.riScaleSpin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
      this.riComment = new Devart.Shell.Controls.RepositoryItemMemoPopupEdit();
      ((System.ComponentModel.ISupportInitialize) (this.riDataTypeCombo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize) (this.riLengthSpin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize) (this.riPrecisionSpin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize) (this.riScaleSpin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize) (this.riComment)).BeginInit();
      this.SuspendLayout();
      // 
      // riDataTypeCombo
      // 
      this.riDataTypeCombo.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
      this.riDataTypeCombo.AutoHeight = false;
      this.riDataTypeCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Down)});
      this.riDataTypeCombo.Name = "riDataTypeCombo";
      this.riDataTypeCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.riDataTypeCombo.QueryPopUp += new CancelEventHandler(this.riDataTypeCombo_QueryPopUp);
      // 
      // riLengthSpin
      // 
      this.riLengthSpin.AutoHeight = false;
      this.riLengthSpin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.riLengthSpin.Mask.EditMask = "d";
      this.riLengthSpin.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
      this.riLengthSpin.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.riLengthSpin.Name = "riLengthSpin";
      // 
      // riPrecisionSpin
      // 
      this.riPrecisionSpin.AutoHeight = false;
      this.riPrecisionSpin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.riPrecisionSpin.Mask.EditMask = "d";
      this.riPrecisionSpin.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
      this.riPrecisionSpin.Name = "riPrecisionSpin";
      // 
      // riScaleSpin
      // 
      this.riScaleSpin.AutoHeight = false;
      this.riScaleSpin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.riScaleSpin.Mask.EditMask = "d";
      this.riScaleSpin.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
      this.riScaleSpin.Name = "riScaleSpin";
      // 
      // riComment
      // 
      this.riComment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Down)});
      this.riComment.Name = "riComment";
      this.riComment.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;  
       
      // 
      // DbColumnView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "DbColumnView";
      this.Size = new System.Drawing.Size(300, 800);
      ((System.ComponentModel.ISupportInitialize) (this.riDataTypeCombo)).EndInit();
      ((System.ComponentModel.ISupportInitialize) (this.riLengthSpin)).EndInit();
      ((System.ComponentModel.ISupportInitialize) (this.riPrecisionSpin)).EndInit();
      ((System.ComponentModel.ISupportInitialize) (this.riScaleSpin)).EndInit();
      ((System.ComponentModel.ISupportInitialize) (this.riComment)).EndInit();
      this.ResumeLayout(false);
    
    }
    
    #endregion
    
    #endregion
  }
}
