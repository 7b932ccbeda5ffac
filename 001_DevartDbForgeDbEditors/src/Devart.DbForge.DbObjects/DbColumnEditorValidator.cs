using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.DbForge.DbObjects
{
	using Devart.DbForge;
	using Devart.Shell;
	using Devart.DbForge.Repository;
	using Devart.DbForge.DbObjectModels;

	/// <summary>
	/// Provides validator for db column editors. Contains all common properties, validations and operations related to db columns  
	/// </summary>
	public class DbColumnEditorValidator : DbObjectEditorValidator, Devart.DbForge.ILocation
	{
		private readonly Type type = typeof(DbColumn);
		private ISchemaObjectNameConverter nameConverter;

		/// <summary>
		/// Gets or sets db column being edited
		/// </summary>
		public DbColumn DbColumn
		{
			get { return (DbColumn)this.DbObject; }
			set { SetDbColumn(value); }
		}

		private bool isNewColumn = false;
		/// <summary>
		/// Returs True if db column is newly created in table editor
		/// </summary>
		public bool IsNewColumn
		{
			get { return isNewColumn; }
			set { isNewColumn = value; }
		}

		/// <summary>
		/// Gets default type of printed in text representaion of data type
		/// </summary>
		protected internal virtual string DefaultTypeString
		{
			get { return "varchar(50)"; }
		}

		/// <summary>
		/// Gets name converter. Useful when validating object names
		/// </summary>
		protected ISchemaObjectNameConverter NameConverter
		{
			get
			{
				// Resolved once from the current column's provider on first use and reused
				// afterwards.
				if (nameConverter == null)
					nameConverter = ServiceManager.GetContainer(this.DbColumn.ConnectionSupport.Provider).Resolve<ISchemaObjectNameConverter>();

				return nameConverter;
			}
		}

		protected override Type ValidationObjectType
		{
			get
			{
				return type;
			}
		}

		protected virtual Dictionary<PredictionRule, string> TypePredictions
		{
			get { return null; }
		}

		/// <summary>
		/// Sets new value to specified property of object
		/// </summary>
		/// <param name="property">name of property</param>
		/// <param name="value">new value of property</param>
		/// <returns>true it specified property was changed by this method without changing other properties</returns>
		public override ValidationResult ModifyObject(string property, object value)
		{
			switch (property)
			{
				case "DataTypeName":
					{
						// The name is assigned before ResetUnsupportedProperties so that reset
						// checks against the new type. The second result flag reports whether the
						// name actually changed.
						string dataType = value.ToString();
						string oldDataType = this.DbColumn.DataType.Name;
						bool result = this.DbColumn.DataType.Name != dataType;
						this.DbColumn.DataType.Name = dataType;

						ResetUnsupportedProperties();

						if (result)
						{
							// Length returns to its default only when the type kind changes, as
							// from varchar to int. Precision and scale return to their defaults on
							// any real type change.
							if (IsTypeKindChanged(oldDataType))
								this.DbColumn.DataType.Length = this.DbColumn.DataType.DefaultLength;
							this.DbColumn.DataType.Precision = this.DbColumn.DataType.DefaultPrecision;
							this.DbColumn.DataType.Scale = this.DbColumn.DataType.DefaultScale;
						}

						return new ValidationResult(true, result, null);
					}

				case "DataType":
					try
					{
						// Accepts full type text such as "decimal(10, 2)". Any parse failure
						// becomes an InvalidValue error.
						ParseDataTypeText((string)value, this.DbColumn.DataType).CopyTo(this.DbColumn.DataType);
						ResetUnsupportedProperties();
						return new ValidationResult(true, true, null);
					}
					catch
					{
						return ValidationResult.Error(DbErrorsRes.InvalidValue);
					}

				case "Name":
				case "ValidatedName":
					if (this.DbColumn.Name.Equals(value))
						return new ValidationResult(true, false, null);

					if (String.IsNullOrEmpty((string)value))
						return ValidationResult.Error(DbErrorsRes.DbColumnEditorForm_EmptyName);

					DbTable table = (DbTable)this.DbColumn.OwnerObject;
					// The name is normalized before the duplicate lookup, so the check and the
					// stored name use the same form. Finding the edited column itself is not a
					// duplicate.
					string columnName = this.NameConverter.NormalizeObjectName((string)value);

					int index = table.Columns.IndexOf(columnName);
					if (index >= 0 && table.Columns[index] != this.DbObject)
						return ValidationResult.Error(String.Format(DbErrorsRes.DbColumnEditorForm_ColumnExists, columnName));

					// Must run before Name is assigned, because RenameColumn matches foreign-key
					// columns against the current name.
					RenameColumn(table, this.DbColumn, columnName);
					this.DbColumn.Name = columnName;
					ApplyPredictions();
					return ValidationResult.SuccesfullWithImplicit;

				case "Comment":
					this.DbColumn.Comment = value.ToString();
					return ValidationResult.Succesfull;

				case "IsPrimary":
					{
						bool check = (bool)value;

						// Starts as an implicit change when the unique flag differs from the new
						// primary state. Making the column primary forces NOT NULL, and removing
						// it makes the column nullable again.
						bool implicitChange = this.DbColumn.IsUnique ^ check;
						SetPrimary(check);

						if (this.DbColumn.Nullable && check)
						{
							implicitChange = true;
							this.DbColumn.Nullable = false;
						}
						else if (!this.DbColumn.Nullable && !check)
						{
							implicitChange = true;
							this.DbColumn.Nullable = true;
						}

						return new ValidationResult(true, implicitChange, null);
					}

				case "IsUnique":
					this.DbColumn.IsUnique = (bool)value;
					return new ValidationResult(true, false, null);

				case "Computed":
					this.DbColumn.IsComputed = (bool)value;
					return new ValidationResult(true, false, null);

				case "IsPersisted":
					this.DbColumn.IsPersisted = (bool)value;
					return new ValidationResult(true, false, null);

				case "ComputeExpression":
					this.DbColumn.ComputeExpression = value.ToString();
					return new ValidationResult(true, false, null);

				default:
					return base.ModifyObject(property, value);
			}
		}

		/// <summary>
		/// Checks if specified property has effect and can be modified in editor. This method is used to change visibility states for controls in editor
		/// </summary>
		/// <param name="property">Name of property</param>
		/// <returns>true if specified property has effect in current context(type)</returns>
		public override bool PropertyHasEffect(string property)
		{
			switch (property)
			{
				case "Precision":
				case "Scale":
				case "Length":
					return this.DbColumn.DataType.PropertyHasEffect(property);

				case "ValidatedName":
					return this.PropertyHasEffect("Name");

				case "Comment":
					return this.DbColumn.ServerInformation.IsPropertySupported("SupportsColumnComments");

				// Unique and Nullable are locked while the column belongs to the primary key.
				case "IsUnique":
				case "Nullable":
					return !(bool)GetPropertyValue("IsPrimary");

				default:
					return base.PropertyHasEffect(property);
			}
		}


		/// <summary>
		/// Gets the value of specified property of object 
		/// </summary>
		/// <param name="property">Name of property</param>
		/// <returns>Value of specified property of object</returns>
		public override object GetPropertyValue(string property)
		{
			switch (property)
			{
				case "ValidatedName":
					return this.NameConverter.Validate((string)GetPropertyValue("Name"), ValidateOptions.AllowQuotes | ValidateOptions.AllowKeywords | ValidateOptions.TrimEnds);

				case "DataTypeName":
					return this.DbColumn.DataType.Name;

				case "IsUnique":
					// A primary-key column always reports as unique.
					return (this.DbColumn.IsUnique) ? true : (bool)GetPropertyValue("IsPrimary");

				case "IsPrimary":
					{
						DbTable table = this.DbColumn.OwnerObject as DbTable;
						return (table != null && table.PrimaryKey != null) ? table.PrimaryKey.ContainsColumn(this.DbColumn.Name) : false;
					}

				case "DataType":
					{
						// Precision 10 with scale 2 gives "name(10, 2)". Scale alone gives
						// "name(2)". With neither, the type's own string is returned.
						string precision = this.PropertyHasEffect("Precision") ? this.DbColumn.DataType.Precision.ToString() : String.Empty;
						if (this.PropertyHasEffect("Scale"))
						{
							if (this.PropertyHasEffect("Precision"))
								precision += ", ";
							precision += this.DbColumn.DataType.Scale;
						}

						return (String.IsNullOrEmpty(precision)) ? this.DbColumn.DataType.GetTypeString(this.DbColumn.ConnectionSupport.ServerInformation) : String.Format("{0}({1})", this.DbColumn.DataType.Name, precision);
					}

				case "Computed":
					return this.DbColumn.IsComputed;

				case "IsPersisted":
					return this.DbColumn.IsPersisted;

				case "ComputeExpression":
					return this.DbColumn.ComputeExpression;

				default:
					return base.GetPropertyValue(property);
			}
		}

		/// <summary>
		/// Creates new primary key for specified column. Base implementation resets primary key of the owner table.
		/// </summary>
		public virtual void CreatePrimaryKey(DbColumn column)
		{
			((DbTable)column.OwnerObject).PrimaryKey = null;
		}

		/// <summary>
		/// Sets new db column to edit. 
		/// </summary>
		/// <param name="column">column to edit</param>
		protected virtual void SetDbColumn(DbColumn column)
		{
			this.DbObject = column;
		}

		/// <summary>
		/// Gets root object from specified repository. 
		/// Uses first database model as root object. You need to reimplement it in case of using another DbObjectModel as root object.
		/// </summary>
		protected virtual IDbObjectModel GetRootObjectFromRepository(IObjectRepository repository)
		{
			// Indexing fails if the repository has no database root.
			return repository.GetRootObjects(DbObjectType.Database)[0];
		}

		/// <summary>
		/// Gets column type from given repository. Uses ColumnModel of the first table as source of type.
		/// </summary>
		protected DbColumnType GetColumnTypeFromRepo(IObjectRepository repository)
		{
			// Relies on the parsed script holding exactly one table with one column, as
			// ParseDataTypeText builds it.
			ColumnModel model = (ColumnModel)GetRootObjectFromRepository(repository).Members.GetMembersOfType(DbObjectType.Table)[0].Members.GetMembersOfType(DbObjectType.Column)[0];

			DbColumnType result = ExtractSpecificType(model.DataType);

			if (result != null)
				return result;

			result = (DbColumnType)this.DbColumn.DataType.Clone();

			if (model.DataType != null)
				SetupType(result, model.DataType);

			return result;
		}

		protected virtual void SetupType(DbColumnType type, IDbObjectReference typeReference)
		{
			IDataTypeModel typeModel = typeReference.Object as IDataTypeModel;
			if (typeModel == null)
				throw new MessageException(DbErrorsRes.DbColumn_InvalidDataType);

			type.InitializeFromModel(typeModel);
		}

		/// <summary>
		/// Returns column type extracted from type reference of the column model.
		/// Return null to initialize type by SetupType method.
		/// </summary>
		protected virtual DbColumnType ExtractSpecificType(IDbObjectReference typeFromModel)
		{
			return null;
		}
		

		/// <summary>
		/// Rewrites referenced columns only in foreign keys that point back at this table. Matching
		/// is against column.Name, so this must run before the column is renamed.
		/// </summary>
		private void RenameColumn(DbTable table, DbColumn column, string newName)
		{
			for (int i = 0; i < table.Constraints.Count; i++)
				if (table.Constraints[i] is DbForeignKey)
				{
					DbForeignKey sourceFK = (DbForeignKey)table.Constraints[i];
					if (this.NameConverter.Compare(sourceFK.ReferencedTableName, table.Name, ValidateOptions.AllowQuotes | ValidateOptions.AllowKeywords | ValidateOptions.TrimEnds) == 0)
					{
						for (int j = 0; j < sourceFK.ReferencedColumns.Count; j++)
							if (this.NameConverter.Compare(sourceFK.ReferencedColumns[j], column.Name, ValidateOptions.AllowQuotes | ValidateOptions.AllowKeywords | ValidateOptions.TrimEnds) == 0)
								sourceFK.ReferencedColumns[j] = newName;
					}
				}
		}

		/// <summary>
		/// defaultType receives the previous type name. The name is switched temporarily to read
		/// the old type's traits and then restored.
		/// </summary>
		private bool IsTypeKindChanged(string defaultType)
		{
			string dataType = this.DbColumn.DataType.Name;

			this.DbColumn.DataType.Name = defaultType;
			bool defaultHasLength = this.PropertyHasEffect("Length");
			bool defaultISString = this.DbColumn.DataType.IsString;
			bool defaultIsBinary = this.DbColumn.DataType.IsBinary;
			this.DbColumn.DataType.Name = dataType;
			if (defaultHasLength != this.PropertyHasEffect("Length") || defaultISString != this.DbColumn.DataType.IsString || defaultIsBinary != this.DbColumn.DataType.IsBinary)
				return true;

			return false;
		}

		/// <summary>
		/// Predicts type for column from its name
		/// </summary>
		private void ApplyPredictions()
		{
			// Only new columns get a type guessed from their name. The rule with the highest
			// priority covering any lexeme wins, and on equal priority the rule found first is
			// kept.
			if (!IsNewColumn || TypePredictions == null)
				return;

			NameLexer nameLexer = new NameLexer(this.DbColumn.Name);
			bool startOfText = true;
			PredictionRule result = PredictionRule.Empty;
			while (!nameLexer.EndOfText)
			{
				LexemInfo lexemInfo = new LexemInfo(nameLexer.GetLexem(), startOfText, nameLexer.EndOfText);
				foreach (PredictionRule rule in TypePredictions.Keys)
				{
					if (rule.Covers(lexemInfo) && rule.Priority > result.Priority)
						result = rule;
				}
			}

			if (result != PredictionRule.Empty)
				ModifyObject("DataType", TypePredictions[result]);
		}

		/// <summary>
		/// Resets primary key, unique and default value settings that have no effect for the current data type
		/// </summary>
		private void ResetUnsupportedProperties()
		{
			// Reset through ModifyObject so the related side effects, such as nullability for a
			// primary key, are applied too.
			if ((bool)GetPropertyValue("IsPrimary") && !this.PropertyHasEffect("IsPrimary"))
				this.ModifyObject("IsPrimary", false);

			if ((bool)GetPropertyValue("IsUnique") && !this.PropertyHasEffect("IsUnique"))
				this.ModifyObject("IsUnique", false);

			if (!String.IsNullOrEmpty(GetPropertyValue("DefaultValue") as string) && !this.PropertyHasEffect("DefaultValue"))
				this.ModifyObject("DefaultValue", null);
		}

		protected virtual DbColumnType ParseDataTypeText(string dataType, DbColumnType dbColumnType)
		{

			// The type is wrapped in a one-column CREATE TABLE script so the provider's script
			// parser produces a column model. For example, "int" becomes "create table
			// TableName(ColumnName int)".
			string tableText = String.Format("create table TableName(ColumnName {0})", dataType);


			var container = ServiceManager.GetContainer(this.ProviderId);

			IDbObjectSourceConnection connection = container.Resolve<IDbObjectSourceConnection>("ScriptSource", tableText, this);

			// Default schema and database let names inside the type text resolve in the same place
			// as the column's table.
			if (this.DbColumn.SchemaName != null)
				connection.DefaultOwners[DbObjectType.Schema] = this.DbColumn.SchemaName;

			connection.DefaultOwners[DbObjectType.Database] = this.DbColumn.OwnerObject.Owner;

			IObjectRepository repository = container.Resolve<IObjectRepository>(new RepositoryOptions(connection));
			repository.Mapper = container.Resolve<IObjectMapper>("ScriptMapper", connection);

			repository.Fill(null);

			return GetColumnTypeFromRepo(repository);
		}

		/// <summary>
		/// Setting adds the column to an existing key or creates one. Clearing removes it, drops
		/// the key once it is empty, and recomputes IsUnique from the remaining unique keys.
		/// </summary>
		protected virtual void SetPrimary(bool @set)
		{
			DbTable dbTable = (DbTable)this.DbColumn.OwnerObject;
			DbUniqueKey dbPK = dbTable.PrimaryKey;
			this.DbColumn.IsPrimary = set;

			int index = -1;
			if (dbPK != null)
				index = dbPK.Columns.IndexOf(this.DbColumn.Name);

			if (set)
			{
				if (index < 0)
				{
					if (dbPK == null)
					{
						CreatePrimaryKey(this.DbColumn);
						return;
					}

					dbPK.Columns.Add(this.DbColumn);
				}
			}
			else
				if (index > -1 && dbPK != null)
				{
					dbPK.Columns.RemoveAt(index);
					if (dbPK.Columns.Count == 0)
						dbTable.DeletePrimaryKey();

					bool unique = this.DbColumn.IsInUniqueKey(false);
					if (this.DbColumn.IsUnique != unique)
						this.DbColumn.IsUnique = unique;
				}
		}

		#region Location Support

		public LocationType Type
		{
			get { return LocationType.Column; }
		}

		public string Moniker
		{
			get { return "{EEA236AA-544E-4E43-AD00-17333722755D}"; }
		}

		public Guid ProviderId
		{
			get { return this.DbColumn.ConnectionSupport.Provider; }
		}

		#endregion

	}
}
