/*
 * Adapts a generic column editor model to SQL Server columns, exposing identity, collation, XML
 * schema binding, user-defined types and default values as bindable properties that write straight
 * into the underlying SqlColumn. Most setters compare against the current getter value first,
 * change the column, then raise PropertyChanged so bound editors refresh. Primary key changes are
 * linked to identity: SetPrimary sets NotNull before SetIdentity, because CanBeIdentity needs a
 * non-null column. Defaults either bind to an existing database default object or create a default
 * constraint, publishing constraint events so other editors follow. Collation choice is held in
 * two flags that are reset whenever the edited column changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.TableEvents;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.Repository;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using SqlColumnEvents;
using SqlColumnSenderEvents;
using SqlDefaultConstraintEvents;
using TableConstraints;

namespace ColumnViewModels
{
  internal class SqlColumnViewModel : DbColumnViewModel
  {
    /// <summary>
    /// Shared by SetDataType and GetUserDefinedType, so user-defined type names are built and
    /// compared under the same options.
    /// </summary>
    private const ValidateOptions UserTypeNameOptions = (ValidateOptions)40;

    /// <summary>
    /// Heuristics are registered as soon as the model is created, before any column is assigned.
    /// </summary>
    public SqlColumnViewModel()
    {
      InitializeHeuristics();
    }

    #region Identity

    [System.ComponentModel.Category("Identity")]
    public bool Identity
    {
      get
      {
        return DbObject != null && SqlColumn.IsIdentity;
      }
      // Turning identity on resets both seed and increment to 1, so a column that had seed 100
      // restarts at 1 when identity is toggled off and on again.
      set
      {
        if (Identity == value)
          return;
        SqlColumn.IsIdentity = value;
        if (value)
        {
          IdentitySeed = 1;
          IdentityIncrement = 1;
        }
        this.OnPropertyChanged("Identity");
      }
    }

    /// <summary>
    /// A column qualifies only if it is stored, not bit, not nullable, and its type reports integer
    /// or integral decimal. For example, an int NOT NULL column passes, while an int NULL or a
    /// computed column fails. SetDataType and SetIdentity use this to drop or grant identity
    /// automatically.
    /// </summary>
    public bool CanBeIdentity()
    {
      if (DbObject == null || Computed)
        return false;

      if (Column.DataType.Name == "bit")
        return false;

      if (!NotNull)
        return false;

      return SqlColumnType.IsInteger || SqlColumnType.IsIntegralDecimal;
    }

    [System.ComponentModel.Category("Identity")]
    public decimal IdentitySeed
    {
      // A missing seed reads as 1, matching the value the Identity setter writes.
      get
      {
        if (!SqlColumn.IdentitySeed.HasValue)
          return 1;

        return SqlColumn.IdentitySeed.Value;
      }
      set
      {
        if (SqlColumn.IdentitySeed == value)
          return;
        SqlColumn.IdentitySeed = value;
        this.OnPropertyChanged("IdentitySeed");
      }
    }

    [System.ComponentModel.Category("Identity")]
    public decimal IdentityIncrement
    {
      // As with the seed, a missing increment reads as 1.
      get
      {
        if (!SqlColumn.IdentityIncrement.HasValue)
          return 1;

        return SqlColumn.IdentityIncrement.Value;
      }
      set
      {
        if (SqlColumn.IdentityIncrement == value)
          return;
        SqlColumn.IdentityIncrement = value;
        this.OnPropertyChanged("IdentityIncrement");
      }
    }

    [System.ComponentModel.Category("Identity")]
    public bool NotForReplication
    {
      get
      {
        return SqlColumn.IsNotForReplication;
      }
      set
      {
        if (NotForReplication == value)
          return;
        SqlColumn.IsNotForReplication = value;
        this.OnPropertyChanged("NotForReplication");
      }
    }

    /// <summary>
    /// Unlike Identity, this also excludes computed columns even if their stored flag is set.
    /// </summary>
    public bool IsIdentityColumn()
    {
      return !Computed && Identity;
    }

    #endregion

    #region Collation

    [System.ComponentModel.Category("Miscellaneous")]
    public string Collation
    {
      // The order matters: the server flag wins first, then the database flag or an empty stored
      // collation shows the database label, and only otherwise the literal collation name.
      get
      {
        if (DbObject == null)
          return string.Empty;

        if (serverCollation)
          return SqlObjectEditorsSR.SqlColumnViewServerCollation;

        if (databaseCollation || string.IsNullOrEmpty(SqlColumn.Collation))
          return SqlObjectEditorsSR.SqlColumnViewDatabaseCollation;

        return SqlColumn.Collation;
      }
      set
      {
        if (Collation == value)
          return;

        UpdateCollationFlags(value);

        this.OnPropertyChanged("Collation");
      }
    }

    /// <summary>
    /// Only stored columns with a string data type get a collation choice.
    /// </summary>
    public bool CanHaveCollation()
    {
      return !Computed && Column.DataType.IsString;
    }

    /// <summary>
    /// The list starts with the server and database labels, followed by the server's collation
    /// names. Without a column it is empty.
    /// </summary>
    public string[] GetCollationNames()
    {
      if (DbObject == null)
        return new string[0];

      List<string> collations = new List<string>();
      collations.Add(SqlObjectEditorsSR.SqlColumnViewServerCollation);
      collations.Add(SqlObjectEditorsSR.SqlColumnViewDatabaseCollation);
      collations.AddRange((string[])DbObject.ServerInformation.GetProperty("Collations"));
      return collations.ToArray();
    }

    /// <summary>
    /// ReferenceEquals means the flags are set only for the exact label instances offered by
    /// GetCollationNames; an equal string from another source is stored as a literal collation
    /// name. Both label choices write the real collation into the column, from the server default
    /// or from the database.
    /// </summary>
    private void UpdateCollationFlags(string value)
    {
      serverCollation = ReferenceEquals(value, SqlObjectEditorsSR.SqlColumnViewServerCollation);
      databaseCollation = ReferenceEquals(value, SqlObjectEditorsSR.SqlColumnViewDatabaseCollation);
      if (serverCollation)
        SqlColumn.Collation = Convert.ToString(DbObject.ServerInformation.GetProperty("DefaultCollation"));
      else if (databaseCollation)
        SqlColumn.Collation = ((SqlDatabase)SqlColumn.Database).CollationName;
      else
        SqlColumn.Collation = value;
    }

    #endregion

    #region UserDefined

    public override bool IsPrecisionEnabled => !Computed && !IsUserDefinedType && base.IsPrecisionEnabled;

    /// <summary>
    /// Scale is also locked for an identity column of integral decimal type.
    /// </summary>
    public override bool IsScaleEnabled => !Computed && !IsUserDefinedType && !(Identity && SqlColumnType.IsIntegralDecimal) && base.IsScaleEnabled;

    /// <summary>
    /// A negative data type length disables length editing as well.
    /// </summary>
    public override bool IsLengthEnabled => !Computed && !IsUserDefinedType && base.IsLengthEnabled && Column.DataType.Length >= 0;

    private bool IsUserDefinedType => SqlColumnType.IsUserDefined;

    #endregion

    #region Docment/Content

    /// <summary>
    /// The two keywords are the values XmlRestriction accepts and returns.
    /// </summary>
    public static string[] GetXmlRestrictionOptions()
    {
      return new string[] { "CONTENT", "DOCUMENT" };
    }

    [System.ComponentModel.Category("DataType")]
    public string XmlSchemaCollection
    {
      // With no collection the None label is shown; otherwise the schema-qualified name.
      get
      {
        if (string.IsNullOrEmpty(SqlColumnType.XmlSchemaCollection))
          return GlossaryRes.None;

        return NameConverter.Build(SqlColumnType.SchemaName, SqlColumn.XmlSchemaCollection);
      }
      set
      {
        if (XmlSchemaCollection == value)
        {
          return;
        }

        if (value == GlossaryRes.None)
        {
          SqlColumnType.SchemaName = null;
          SqlColumn.XmlSchemaCollection = null;
        }
        else
        {
          // The value is split into identifiers: "dbo.Orders" gives schema "dbo" and collection
          // "Orders", while a bare "Orders" takes the column's own schema. An empty split leaves
          // everything unchanged and raises no notification.
          string[] identifiers = NameConverter.Split(value, true, true);

          if (identifiers.Length < 1)
          {
            return;
          }

          string schemaName = (identifiers.Length > 1 ? identifiers[identifiers.Length - 2] : SqlColumn.SchemaName);
          string collectionName = identifiers[identifiers.Length - 1];

          SqlColumnType.SchemaName = schemaName;
          SqlColumn.XmlSchemaCollection = collectionName;
        }

        // Restriction and data type text both depend on the collection, so they are notified too.
        this.OnPropertyChanged("XmlSchemaCollection");
        this.OnPropertyChanged("XmlRestriction");
        this.OnPropertyChanged("DataType");

      }
    }

    [System.ComponentModel.Category("DataType")]
    public string XmlRestriction
    {
      get
      {
        // Without a schema collection the restriction has no meaning and reads as empty.
        if (XmlSchemaCollection == GlossaryRes.None)
          return string.Empty;

        return SqlColumn.IsXmlDocument ? "DOCUMENT" : "CONTENT";
      }
      set
      {
        if (XmlRestriction == value)
          return;

        // Any value other than "DOCUMENT" stores CONTENT.
        SqlColumn.IsXmlDocument = (value == "DOCUMENT");

        this.OnPropertyChanged("XmlRestriction");
        this.OnPropertyChanged("DataType");
      }
    }

    public bool HasXmlSchemaCollection()
    {
      return XmlSchemaCollection != GlossaryRes.None;
    }

    public bool IsXmlType()
    {
      return SqlColumnType.IsXml;
    }

    #endregion

    private SqlColumn SqlColumn => (SqlColumn)DbObject;

    private SqlColumnType SqlColumnType => (SqlColumnType)Column.DataType;

    private SqlTable SqlTable => (SqlTable)Table;

    private bool serverCollation;

    private bool databaseCollation;

    /// <summary>
    /// Identity columns keep NotNull fixed; computed columns may change it only when persisted.
    /// </summary>
    public override bool IsNotNullEnabled => !Identity && (!Computed || Persisted) && base.IsNotNullEnabled;

    public override bool IsDataTypeEnabled => base.IsDataTypeEnabled && !Computed;

    public override bool IsDefaultValueEnabled => !Computed && base.IsDefaultValueEnabled;

    /// <summary>
    /// Comments need extended property support on the server and are off for memory-optimized
    /// tables.
    /// </summary>
    public override bool IsCommentEnabled => base.IsCommentEnabled && DbObject.ServerInformation.IsPropertySupported("ExtendedProperty")
                           && !SqlTable.IsMemoryOptimized;

    /// <summary>
    /// A primary key can be toggled only when the table has none yet or its key has not been
    /// created in the database.
    /// </summary>
    public override bool IsPrimaryEnabled => base.IsPrimaryEnabled && (((SqlTable)Table).PrimaryKey == null ||
                           ((SqlTable)Table).PrimaryKey.IsNotCreated);

    public override bool IsUniqueEnabled => false;

    protected override bool IsInUniqueKey
    {
      get
      {
        // When the base check fails, the column still counts as keyed if any constraint of type
        // "Primary" lists it.
        if (!base.IsInUniqueKey)
          return Table.Constraints.Cast<IDbConstraint>().Where(constraint => constraint.Type == "Primary").FirstOrDefault(IsOwnerOfTheConstraint) != null;

        return true;
      }
    }

    public List<string> GetXmlSchemaCollectionNames()
    {
      SqlDatabase database = (SqlDatabase)DbObject.Database;
      if (database == null)
        return new List<string>();

      // Children are loaded before listing so the collection reflects the database; None is
      // inserted at index 0 as the first choice.
      database.XmlSchemaCollections.CreateChildren(null, null, false, DbObject.SchemaType, null);

      List<string> res = database.XmlSchemaCollections.Cast<DbObject>().Select(xmlSchema => xmlSchema.GetNameWithSchema()).ToList();
      res.Insert(0, GlossaryRes.None);
      return res;
    }

    #region Event Subscribing

    /// <summary>
    /// Every subscription has a matching unsubscribe of the same handler, so turning subscription
    /// off leaves no handlers from this model attached.
    /// </summary>
    protected override void SubscribeEvents(bool subscribe)
    {
      base.SubscribeEvents(subscribe);

      if (subscribe)
      {
        ServiceManager.Events.GetEvent<SqlColumnSenderEvent>()
                      .Subscribe(OnIdentityChanged, SameReferenceEventFilter);
        ServiceManager.Events.GetEvent<SqlColumnEvent>()
                      .Subscribe(OnDefaultValueChanged, SameReferenceEventFilter);
        ServiceManager.Events.GetEvent<SqlTableEvent>()
                      .Subscribe(OnExtendedPropertiesChanged, SameOwnerReferenceEventFilter);
      }
      else
      {
        ServiceManager.Events.GetEvent<SqlColumnSenderEvent>()
                      .Unsubscribe(OnIdentityChanged);
        ServiceManager.Events.GetEvent<SqlColumnEvent>()
                      .Unsubscribe(OnDefaultValueChanged);
        ServiceManager.Events.GetEvent<SqlTableEvent>()
                      .Unsubscribe(OnExtendedPropertiesChanged);
      }
    }

    protected override void OnDbObjectChanged()
    {
      // Clearing the flags keeps a newly assigned column from inheriting the previous column's
      // server or database collation label.
      base.OnDbObjectChanged();

      // reset flags
      serverCollation = databaseCollation = false;
    }

    #endregion

    protected override string GetDefaultValue()
    {
      // A bound default object takes precedence and is shown as its schema-qualified name.
      if (!string.IsNullOrEmpty(SqlColumn.DefaultName))
        return NameConverter.Build(default(SchemaObjectNameFormat), SqlColumn.DefaultSchemaName, SqlColumn.DefaultName);

      return base.GetDefaultValue();
    }

    protected override void SetPrimary(bool value)
    {
      // NotNull must be set before SetIdentity, since CanBeIdentity rejects nullable columns.
      base.SetPrimary(value);
      NotNull = value;
      SetIdentity(value);
    }

    protected override DbUniqueKey CreatePrimaryKey(IDbColumn column)
    {
      // Each new primary key gets a matching index in the table's index list, announced so index
      // views can add it.
      SqlUniqueKey primary = (SqlUniqueKey)base.CreatePrimaryKey(column);

      IDbIndex index = TableConstraintsViewModel.CreateIndexFromUniqueKey(primary, "Primary", Table);
      Table.Indexes.Add(index);
      ServiceManager.Events.GetEvent<DbIndexAddedEvent>().Publish(index);
      return primary;
    }

    protected override void DeletePrimaryKey(DbUniqueKey key)
    {
      // The index is looked up while the key still exists, before the base removes it.
      DbIndex index = SqlTable.GetRelationalIndexByConstraint(Table, key);

      base.DeletePrimaryKey(key);

      Table.Indexes.Remove(index);
      ServiceManager.Events.GetEvent<DbIndexRemovedEvent>().Publish(index);
    }

    protected override void SetDefaultValue(string value)
    {
      // Null and whitespace are treated as clearing the default.
      value = (value ?? string.Empty).Trim();

      SqlTable table = (SqlTable)DbObject.OwnerObject;

      SqlDefaultConstraint defaultConstraint = SqlColumn.GetDefaultConstraint();

      // Clearing removes the default constraint from both constraint lists, announces it, and
      // drops any bound default object.
      if (string.IsNullOrEmpty(value))
      {
        if (defaultConstraint != null)
        {
          table.Constraints.Remove(defaultConstraint);
          table.ConstraintsWithoutKeys.Remove(defaultConstraint);
          ServiceManager.Events.GetEvent<DbConstraintRemovedEvent>().Publish(this, defaultConstraint);
        }

        Column.DefaultValue = null;

        SqlColumn.DefaultName = SqlColumn.DefaultSchemaName = string.Empty;
        return;
      }

      SqlDefault defaultObject = null;

      // A value such as "dbo.ZeroDefault" splits into schema and name, and a bare name takes the
      // column's schema. Matching is case-insensitive on both parts, and the last matching default
      // found is kept.
      string[] identifiers = NameConverter.Split(value, true, true);

      if (identifiers.Length > 0)
      {
        string schemaName = (identifiers.Length > 1 ? identifiers[identifiers.Length - 2] : SqlColumn.SchemaName);
        string defaultName = identifiers[identifiers.Length - 1];

        SqlDatabase database = (SqlDatabase)DbObject.Database;
        if (database != null)
        {
          database.Defaults.CreateChildren(null, null, false, DbObject.ConnectionSupport.SchemaType, null);
          foreach (SqlDefault objDefault in database.Defaults)
          {
            if (objDefault.Name.Equals(defaultName, StringComparison.InvariantCultureIgnoreCase)
              &&
              objDefault.SchemaName.Equals(schemaName, StringComparison.InvariantCultureIgnoreCase))
              defaultObject = objDefault;
          }
        }
      }

      // already existing default object:
      if (!value.StartsWith("'") && !value.StartsWith("(") && defaultObject != null)
      {
        SqlColumn.DefaultName = defaultObject.Name;
        SqlColumn.DefaultSchemaName = defaultObject.SchemaName;
        Column.DefaultValue = null;

        if (defaultConstraint != null)
        {
          table.Constraints.Remove(defaultConstraint);
          ServiceManager.Events.GetEvent<DbConstraintRemovedEvent>().Publish(this, defaultConstraint);
        }
      }
      else
      {
        // Expression path: any bound default object is dropped, and a default constraint is
        // created when missing, with a fresh GUID name, marked as system named and not yet
        // created, holding this column.
        SqlColumn.DefaultName = SqlColumn.DefaultSchemaName = string.Empty;
        if (defaultConstraint == null)
        {
          defaultConstraint = (SqlDefaultConstraint)table.CreateConstraint("DefaultConstraint");
          defaultConstraint.Name = Guid.NewGuid().ToString();
          defaultConstraint.IsNotCreated = true;
          defaultConstraint.IsSystemNamed = true;
          defaultConstraint.Columns.Add(DbObject);
          table.Constraints.Add(defaultConstraint);
          
          table.ConstraintsWithoutKeys.Add(defaultConstraint);
          
          ServiceManager.Events.GetEvent<DbConstraintAddedEvent>().Publish(this, defaultConstraint);
        }

        defaultConstraint.Condition = value;

        // The sender event is published on every expression change, not only when the constraint
        // is new.
        ServiceManager.Events.GetEvent<SqlDefaultConstraintSenderEvent>().Publish(this, defaultConstraint);
      }
    }

    protected override void SetupType(DbColumnType value, IDbObjectReference typeReference)
    {
      // A missing type reference is rejected with a user-facing message.
      if (typeReference == null)
      {
        throw new MessageException(DbErrorsRes.DbColumn_InvalidDataType);
      }

      // References that are not built-in type models are handled as user-defined types. The schema
      // comes from the parent, or the server's default schema when there is no parent.
      if (!(typeReference.Object is IDataTypeModel))
      {
        string typeName = typeReference.Name;
        string schemaName = (typeReference.Parent != null) ? typeReference.Parent.Name : DbObject.ServerInformation.GetProperty("DefaultSchema") as string;

        SqlUserDataType userDefinedType = GetUserDefinedType(typeName, schemaName);

        // sync properties with client
        if (userDefinedType != null)
        {
          // When the type is found, its base type name, precision, scale and length are copied, so
          // the editor shows the underlying type's dimensions.
          value.Name = userDefinedType.BaseType.Name;
          value.Precision = userDefinedType.Precision;
          value.Scale = userDefinedType.Scale;
          value.Length = userDefinedType.Length;
        }


        // The user-defined name and schema are recorded even when no matching type was found.
        SqlColumnType sqlType = (SqlColumnType)value;
        sqlType.UserDefinedName = typeName;
        sqlType.SchemaName = schemaName;
        return;
      }

      ((SqlColumnType)value).UserDefinedName = null;

      base.SetupType(value, typeReference);
    }

    protected override IDbObjectModel GetRootObjectFromRepository(IObjectRepository repository)
    {
      //return only schemas
      return base.GetRootObjectFromRepository(repository).Members.GetMembersOfType(DbObjectType.Schema)[0];
    }

    protected override string GetDataTypeName()
    {
      // User-defined types display by their own name rather than the base type name.
      if (SqlColumnType.IsUserDefined)
        return SqlColumnType.UserDefinedName;

      // A computed column that is new or has no resolved type shows ComputedName instead of a
      // type.
      if (Computed && (DbObject.IsNotCreated || string.IsNullOrEmpty(Column.DataType.Name)))
        return ComputedName;

      return base.GetDataTypeName();
    }

    protected override string GetDataType()
    {
      if (Computed && (DbObject.IsNotCreated || string.IsNullOrEmpty(Column.DataType.Name)))
        return ComputedName;

      return base.GetDataType();
    }

    protected override void SetDataType(bool correct, string value)
    {
      SqlDatabase database = (SqlDatabase)DbObject.Database;
      SqlUserDataType DT = null;
      if (database != null)
      {
        // The value is matched against the schema-qualified names of the database's user-defined
        // types.
        database.UserDataTypes.CreateChildren(null, null, false, database.SchemaType, null);
        DT = database.UserDataTypes.Cast<SqlUserDataType>().FirstOrDefault(existingUserType => NameConverter.Compare(value, existingUserType.GetNameWithSchema()) == 0);
      }

      // if User-defined data Type, fill it`s dbName instead default name
      if (DT != null)
      {
        // A matching user-defined type is rewritten with UserTypeNameOptions and passed with
        // correct set to false, so the user-defined name is not cleared below.
        value = NameConverter.Build(default(SchemaObjectNameFormat), UserTypeNameOptions, DT.SchemaName, DT.Name);
        correct = false;
      }

      base.SetDataType(correct, value);

      if (correct)
      {
        SqlColumnType sqlType = (SqlColumnType)Column.DataType;
        sqlType.UserDefinedName = null;
        sqlType.SchemaName = null;
      }

      // Changing the type can take away identity, for example switching an int identity column to
      // varchar.
      if (!CanBeIdentity())
        Identity = false;
    }

    /// <summary>
    /// IsPrimary or IsIdentity was changed
    /// need update other column IsIdentity
    /// </summary>
    private void SetIdentity(bool value)
    {
      // Only columns not yet created in the database have identity adjusted automatically.
      if (!DbObject.IsNotCreated)
        return;

      //removing Primary and removing IsIdentity
      if (!value)
      {
        Identity = false;

        //would be identity if it is single pk and numeric
        if (Table.PrimaryKey != null && Table.PrimaryKey.Columns.Count == 1)
        {
          SqlColumn newPrimeColumn;
          if ((newPrimeColumn = (SqlColumn)Table.PrimaryKey.Columns[0]).IsNotCreated)
          {
            bool possibleIdentity = false;
            using (SqlColumnViewModel tmpViewModel = new SqlColumnViewModel())
            {
              tmpViewModel.DbObject = newPrimeColumn;
              possibleIdentity = tmpViewModel.CanBeIdentity();
            }

            if (possibleIdentity)
            {
              newPrimeColumn.IsIdentity = true;
              ServiceManager.Events.GetEvent<SqlColumnSenderEvent>().Publish(this, newPrimeColumn);
            }
          }
        }

        return;
      }

      // A composite key gets no automatic identity: for example, adding Code to a key on identity
      // Id makes two columns, so Id loses identity. With a single-column key this column becomes
      // identity if CanBeIdentity allows.
      if (Table.PrimaryKey.Columns.Count > 1)
      {
        //removing IsIdentity from the first new identity PK column
        SqlColumn identityColumn = Table.PrimaryKey.Columns.Cast<SqlColumn>().FirstOrDefault(col => col.IsNotCreated && col.IsIdentity);

        if (identityColumn != null)
        {
          identityColumn.IsIdentity = false;
          ServiceManager.Events.GetEvent<SqlColumnSenderEvent>().Publish(this, identityColumn);
        }
      }
      else
      {
        if (CanBeIdentity())
          Identity = true;
      }
    }

    #region Utilities

    /// <summary>
    /// Returns the first user-defined type whose schema and name both compare equal under
    /// UserTypeNameOptions, or null when there is no database or no match.
    /// </summary>
    private SqlUserDataType GetUserDefinedType(string name, string schemaName)
    {
      SqlDatabase database = (SqlDatabase)DbObject.Database;
      if (database == null)
        return null;

      database.UserDataTypes.CreateChildren(null, null, false, database.SchemaType, null);
      foreach (SqlUserDataType existingType in database.UserDataTypes)
      {
        if (NameConverter.Compare(existingType.SchemaName, schemaName, UserTypeNameOptions) == 0 && NameConverter.Compare(existingType.Name, name, UserTypeNameOptions) == 0)
        {
          return existingType;
        }
      }

      return null;
    }

    private void OnIdentityChanged(SqlColumn column)
    {
      this.OnPropertyChanged("Identity");
    }

    private void OnDefaultValueChanged(SqlColumn column)
    {
      this.OnPropertyChanged("DefaultValue");
    }

    private void OnExtendedPropertiesChanged(SqlTable table)
    {
      // Clears the comment once comments stop being allowed, for example after the table becomes
      // memory-optimized.
      if (!IsCommentEnabled)
        Comment = string.Empty;
    }

    /// <summary>
    /// Check whether owner table constraint own this column.
    /// </summary>
    /// <param name="constraint">Checked constraint.</param>
    /// <returns>
    /// 	<c>true</c> if constraint already have this column; otherwise, <c>false</c>.
    /// </returns>
    private bool IsOwnerOfTheConstraint(IDbConstraint constraint)
    {
      return constraint.Columns.IndexOf(Column) > -1;
    }

    /// <summary>
    /// User-defined types are added after the base list as schema-qualified names. Without a
    /// database the result is an empty list, not the base list.
    /// </summary>
    public override List<string> GetAvailableColumnDataTypes()
    {
      List<string> res = base.GetAvailableColumnDataTypes();
      SqlDatabase database = (SqlDatabase)DbObject.Database;
      if (database == null)
        return new List<string>();

      database.UserDataTypes.CreateChildren(null, null, false, database.SchemaType, null);

      foreach (SqlUserDataType userDataType in database.UserDataTypes)
      {
        res.Add(userDataType.GetNameWithSchema());
      }
      return res;
    }

    public IEnumerable<string> GetDefaultNames()
    {
      SqlDatabase database = (SqlDatabase)DbObject.Database;
      if (database == null)
        return new string[0];

      database.Defaults.CreateChildren(null, null, false, DbObject.ConnectionSupport.SchemaType, null);
      // Select is deferred, so names are read from the defaults collection when the caller
      // enumerates them.
      return database.Defaults.Cast<DbObject>().Select(sqlDefault => sqlDefault.GetNameWithSchema());
    }

    #endregion

    #region Heuristic

    private void InitializeHeuristics()
    {
      // Design mode skips registration entirely.
      if (IsInDesignMode)
        return;

      // Registers suggested types for column name hints: "id" with int, "cost" and "price" with
      // money, "date" with datetime.
      SqlColumnType columnType = new SqlColumnType();
      columnType.Name = "int";
      AddHeuristic(columnType, new string[] { "id" });
      columnType.Name = "money";
      AddHeuristic(columnType, new string[] { "cost", "price" });
      columnType.Name = "datetime";
      AddHeuristic(columnType, new string[] { "date" });
    }

    #endregion

  }
}
