using System;
using System.Linq;
using System.Text;

namespace Devart.DbForge.DbObjects
{
  /// <summary>
  /// Referenced column for UI 
  /// </summary>
  public class DbForeignKeyReferencedColumnViewModel : Devart.Shell.Common.ViewModelBase
  {
    #region Fields

    private string name;
    private string dataType;
    private bool primary;
    private bool unique;

    private DbForeignKey foreignKey;
    #endregion Fields

    #region Construction/Destruction

    /// <summary>
    /// Default constructor
    /// </summary>
    public DbForeignKeyReferencedColumnViewModel()
    {
    }

    /// <summary>
    /// Construct referenced column with attributes
    /// </summary>
    public DbForeignKeyReferencedColumnViewModel(DbColumn referencedColumn)
    : this()
    {
      Guard.ArgumentNotNull(referencedColumn, "referencedColumn");
      Guard.ArgumentNotNull(referencedColumn.DataType, "referencedColumn.DataType");

      // The fields are written directly, so building from a column never edits the foreign key's
      // ReferencedColumns.
      this.name = referencedColumn.Name;
      this.dataType = referencedColumn.DataType.GetTypeString();
      this.primary = referencedColumn.IsPrimary;
      this.unique = referencedColumn.IsUnique;
    }

        /// <summary>
    /// Construct referenced column using the Foreign Key
    /// </summary>
    /// <param name="foreignKey">FK for the referenced column</param>
    public DbForeignKeyReferencedColumnViewModel(DbForeignKey foreignKey)
    {
      this.ForeignKey = foreignKey;
    }

      /// <summary>
      /// Construct referenced column with attributes
      /// </summary>
      /// <param name="referencedColumn">Referenced column to copy</param>
      /// <param name="foreignKey">FK for the referenced column</param>
    public DbForeignKeyReferencedColumnViewModel(DbColumn referencedColumn, DbForeignKey foreignKey)
    :this(referencedColumn)
    {
      this.ForeignKey = foreignKey;
    }
    #endregion Construction/Destruction
    #region Properties
    /// <summary>
    /// Gets or sets the column name
    /// </summary>
    public string Name
    {
      // Returns a null or empty name unchanged. A named column with no data type shows as, for
      // example, "id (INVALID)".
      get
      {
        if (string.IsNullOrEmpty(this.name))
          return this.name;
        // check if the column belongs to the fk
        if (!string.IsNullOrEmpty(this.DataType))
          return this.name;
        return string.Format(System.Globalization.CultureInfo.InvariantCulture,"{0} ({1})", this.name, "INVALID");
      }
      set
      {
        if (this.name == value)
          return;
        // update column name in FK properly
        int prevIndex = ForeignKey.ReferencedColumns.IndexOf(this.name);
        this.name = value;
        if (ForeignKey.ReferencedColumns.IndexOf(this.name) == -1)
        {
          if (prevIndex < 0)
            ForeignKey.ReferencedColumns.Add(this.name);
          else
            ForeignKey.ReferencedColumns[prevIndex] = this.name;
        }
        // Raised on every real change, even when the list was not touched.
        OnPropertyChanged("Name");
      }
    }

    /// <summary>
    /// Gets or sets the column data type.
    /// </summary>
    public string DataType
    {
      get { return this.dataType; }
      set
      {
        if (DataType == value) return;
        this.dataType = value;
        OnPropertyChanged("DataType");
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this is the primary key column.
    /// </summary>
    public bool Primary
    {
      get { return this.primary; }
      set
      {
        if (Primary == value) return;
        this.primary = value;
        OnPropertyChanged("Primary");
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether this instance is unique.
    /// </summary>
    public bool Unique
    {
      get { return this.unique; }
      set
      {
        if (Unique == value) return;
        this.unique = value;
        OnPropertyChanged("Unique");
      }
    }

    /// <summary>
    /// Gets summary info, containing data type, PK and (or) UK info
    /// </summary>
    public string SummaryInfo
    {
      get
      {
        // Primary wins over Unique. "int" with both flags gives "int (PK)", and with only Unique
        // it gives "int (UK)".
        StringBuilder result = new StringBuilder(this.DataType);
        if (this.Primary)
          return result.Append(" (PK)").ToString();
        if (this.Unique)
          result.Append(" (UK)");
        return result.ToString();
      }
    }    
    /// <summary>
    /// Get/set foreign key for the view model
    /// </summary>
    public DbForeignKey ForeignKey
    {
      get { return this.foreignKey; }
      set { this.foreignKey = value; }
    }
    #endregion Properties

    /// <summary>
    /// Copy properties of the view model to another one
    /// </summary>
    /// <param name="target">The view model to copy the properties to</param>
    public void CopyTo(DbForeignKeyReferencedColumnViewModel target)
    {
      // This reads the field rather than Name, so an " (INVALID)" suffix is never copied.
      // target.ForeignKey must be set, because the Name setter writes into its list.
      target.Name = this.name;
      target.DataType = this.DataType;
      target.Primary = this.Primary;
      target.Unique = this.Unique;
    }
  }
}
