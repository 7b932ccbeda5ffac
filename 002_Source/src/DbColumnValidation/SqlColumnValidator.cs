/*
 * Decides which SQL Server column properties an editor may change, applies edits with their side
 * effects, and formats property values for display. A computed, identity or user-defined-type
 * column locks several properties, and PropertyHasEffect encodes these rules. ModifyObject also
 * updates related state: nullability and seed for identity, collation for non-string types,
 * default constraints and bound default objects. User data types are cached by schema-qualified
 * name in SetDbColumn or SetUserDataTypes, and ModifyObject reads that cache for type edits, so
 * one of them must run first. CreatePrimaryKey and SetPrimary keep the table's key constraint and
 * its index in step.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ColumnDefaults;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell;

using Wintellect.PowerCollections;

namespace DbColumnValidation
{
	internal class SqlColumnValidator : DbColumnEditorValidator
	{
		private readonly Type validationObjectType = typeof(SqlColumn);

		/// <summary>
		/// Shared by every instance; it maps column-name prediction rules to SQL type names.
		/// </summary>
		private static readonly Dictionary<PredictionRule, string> typePredictions;
		/// <summary>
		/// Keyed by the schema-qualified name from GetNameWithSchema, so a type-name edit only
		/// matches a user type when it is written in that form.
		/// </summary>
		private OrderedDictionary<string, SqlUserDataType> userTypeNames;

		static SqlColumnValidator()
		{
			typePredictions = new Dictionary<PredictionRule, string>();
			typePredictions.Add(new PredictionRule("id", false, true, 100), "int");
			// These string keys compile only through an implicit conversion from string to
			// PredictionRule.
			typePredictions.Add("price", "money");
			typePredictions.Add("cost", "money");
			typePredictions.Add("date", "datetime");
		}

		internal OrderedDictionary<string, SqlUserDataType> GetUserDataTypes()
		{
			return this.userTypeNames;
		}

		internal void SetUserDataTypes(OrderedDictionary<string, SqlUserDataType> userDataTypes)
		{
			this.userTypeNames = userDataTypes;
		}

		protected override Dictionary<PredictionRule, string> TypePredictions
		{
			get { return typePredictions; }
		}

		protected override Type ValidationObjectType
		{
			get { return this.validationObjectType; }
		}

		private SqlColumn SqlDbColumn
		{
			get { return (SqlColumn)base.DbObject; }
		}

		#region Protected methods

		/// <summary> Checks whether a specified property changes the lastly validated object. </summary>
		/// <param name="propertyName"> The name of the property. </param>
		/// <returns> <b>True</b> if a specified property has effect; otherwise, <b>false</b>. </returns>
		public override bool PropertyHasEffect(string propertyName)
		{
			// A computed column is excluded from most storage properties; any name not handled
			// here falls through to the base rules.
			switch (propertyName)
			{
				case "Precision":
					// Precision comes from the user-defined type itself, so it cannot be edited
					// here.
					if (this.DbColumn.IsComputed || ((SqlColumnType)this.DbColumn.DataType).IsUserDefined)
						return false;
					break;

				case "Length":
					if (this.DbColumn.IsComputed || ((SqlColumnType)this.DbColumn.DataType).IsUserDefined
						|| !base.PropertyHasEffect(propertyName))
						return false;
					// A length of -1 marks a (max) type, so an nvarchar(max) column reports Length
					// as not editable.
					return (this.DbColumn.DataType.Length >= 0);

				case "Scale":
					// An identity column on an integral decimal type keeps its scale fixed.
					if (this.DbColumn.IsComputed || ((SqlColumnType)this.DbColumn.DataType).IsUserDefined
						|| this.SqlDbColumn.IsIdentity && ((SqlColumnType)this.DbColumn.DataType).IsIntegralDecimal)
						return false;
					break;

				case "Collation":
					if (this.DbColumn.IsComputed)
						return false;
					return this.DbColumn.DataType.IsString;

				case "IsIdentity":
					if (this.DbColumn.IsComputed)
						return false;
					if (this.DbColumn.DataType.IsInteger)
						return true;
					// Identity is offered only for integer types or integral decimal types.
					return ((SqlColumnType)this.DbColumn.DataType).IsIntegralDecimal;

				case "IdentitySeed":
				case "IdentityIncrement":
				case "IsNotForReplication":
					if (!this.DbColumn.IsComputed)
						return this.SqlDbColumn.IsIdentity;
					return false;

				case "Nullable":
					// Identity columns and non-persisted computed columns cannot change
					// nullability.
					if (!this.SqlDbColumn.IsIdentity)
					{
						if (!this.DbColumn.IsComputed || this.DbColumn.IsPersisted)
							return base.PropertyHasEffect("Nullable");
					}
					return false;

				case "DataType":
				case "DataTypeName":
					// The type of an identity column stays locked unless the column has not been
					// created yet.
					if (!this.DbColumn.IsComputed && base.PropertyHasEffect(propertyName))
						return (!this.SqlDbColumn.IsIdentity || this.DbColumn.IsNotCreated);
					return false;

				case "DefaultValue":
					if (this.DbColumn.IsComputed)
						return false;
					return base.PropertyHasEffect(propertyName);

				case "IsPersisted":
					return this.DbColumn.IsComputed;

				case "ComputeExpression":
					return this.DbColumn.IsComputed;

				case "IsPrimary":
					SqlTable table = (SqlTable)this.DbColumn.OwnerObject;
					// The primary flag is editable only when the table has no key or its key is
					// still new.
					return (table.PrimaryKey == null || table.PrimaryKey.IsNotCreated) && base.PropertyHasEffect(propertyName);

				case "IsUnique":
					return false;
			}
			return base.PropertyHasEffect(propertyName);
		}	// PropertyHasEffect

		/// <summary> Updates the lastly validated object. </summary>
		/// <param name="propertyName"> The name of the property to update. </param>
		/// <param name="value"> The new value of the property. </param>
		/// <returns> The result of the validation. </returns>
		public override ValidationResult ModifyObject(string propertyName, object value)
		{
			const int identitySeed = 1;
			// The comparison uses the display value, so reselecting "varchar(max)" for such a
			// column counts as no change.
			if (Object.Equals(value, this.GetPropertyValue(propertyName)))
				return ValidationResult.Succesfull;

			switch (propertyName)
			{
				case "IsPrimary":
					base.ModifyObject(propertyName, value);
					// The base applies the primary flag first, because SetIsIdentity reads the
					// updated key columns.
					this.SetIsIdentity((bool)value);
					return ValidationResult.SuccesfullWithImplicit;

				case "Nullable":
					bool nullable = (bool)value;
					if (this.DbColumn.IsPrimary && nullable)
						return new ValidationResult(false, false, @"Primary column cannot be nullable");
					this.DbColumn.Nullable = nullable;
					return new ValidationResult(true, false, null);

				case "IsIdentity":
					base.ModifyObject(propertyName, value);
					// Identity forces the column to be not nullable; when it is turned on, the
					// seed and increment both reset to 1.
					this.DbColumn.Nullable = false;
					if (this.SqlDbColumn.IsIdentity)
					{
						this.SqlDbColumn.IdentitySeed = identitySeed;
						this.SqlDbColumn.IdentityIncrement = identitySeed;
					}
					return new ValidationResult(true, true, null);

				case "DataType":
				case "DataTypeName":
					ValidationResult result = null;
					bool isUserDefined = ((SqlColumnType)this.DbColumn.DataType).IsUserDefined;
					// A user type name is stored as its base type name, and UserDefinedName
					// records the user type only if the base call succeeds.
					if (this.userTypeNames.ContainsKey((string)value))
					{
						SqlUserDataType userDefinedType = this.userTypeNames[(string)value];
						result = base.ModifyObject(propertyName, userDefinedType.BaseType.Name);
						if (result.Successfull)
							((SqlColumnType)this.DbColumn.DataType).UserDefinedName = userDefinedType.Name;
					}
					else
					{
						result = base.ModifyObject(propertyName, value);
						// Moving from a user-defined type to a built-in one clears the user type
						// name.
						if (result.Successfull && isUserDefined)
							((SqlColumnType)this.DbColumn.DataType).UserDefinedName = null;
					}
					// Identity is dropped when the new type no longer supports it, so the control
					// is flagged for refresh.
					this.SqlDbColumn.IsIdentity &= this.PropertyHasEffect("IsIdentity");
					// If the identity property changes then it is necessary to update the control.	
					result.WasImplicitChanges = true;

					if (!this.DbColumn.DataType.IsString)
						this.DbColumn.Collation = String.Empty;
					return result;

				case "DefaultValue":
					DbObjectNameHolder nameHolder;
					string defaultValueString;
					SqlDefault defaultObject;
					SqlTable parentTable;
					SqlDefaultConstraint constraint;

					nameHolder = value as DbObjectNameHolder;
					// A name holder gives its full name; a plain string is trimmed, and null
					// becomes empty.
					defaultValueString = nameHolder != null ? nameHolder.GetFullName() : ((string)value ?? String.Empty).Trim();

					parentTable = (SqlTable)this.DbColumn.OwnerObject;
					constraint = this.SqlDbColumn.GetDefaultConstraint();
					// An empty value clears every kind of default: the constraint, the literal
					// value and the bound default name.
					if (String.IsNullOrEmpty(defaultValueString))
					{
						if (constraint != null)
							parentTable.Constraints.Remove(constraint);
						this.DbColumn.DefaultValue = null;

						this.SqlDbColumn.DefaultName = this.SqlDbColumn.DefaultSchemaName = String.Empty;
						return new ValidationResult(true, false, null);
					}

					// Text starting with a quote or parenthesis is kept as an expression;
					// otherwise it is first tried as a default object name, e.g. 'abc' stays a
					// literal while dbo.DefZero is looked up.
					if (!defaultValueString.StartsWith("'") && !defaultValueString.StartsWith("("))
					{
						defaultObject = this.GetDefaultObject(defaultValueString);
						if (defaultObject != null)
						{
							// Binding a default object replaces any default constraint on the
							// column.
							this.SqlDbColumn.DefaultName = defaultObject.Name;
							this.SqlDbColumn.DefaultSchemaName = defaultObject.SchemaName;
							this.DbColumn.DefaultValue = null;
							if (constraint != null)
								parentTable.Constraints.Remove(constraint);

							return new ValidationResult(true, false, null);
						}
					}

					this.SqlDbColumn.DefaultName = this.SqlDbColumn.DefaultSchemaName = String.Empty;
					// For an existing column the expression goes into a default constraint, which
					// is created on first use.
					if (!this.DbColumn.IsNotCreated)
					{
						if (constraint == null)
						{
							constraint = (SqlDefaultConstraint)parentTable.CreateConstraint("DefaultConstraint");
							// A new GUID gives the constraint a unique name, and the constraint is
							// marked as system-named.
							constraint.Name = Guid.NewGuid().ToString();
							constraint.IsSystemNamed = true;
							constraint.Columns.Add(this.DbColumn);

							parentTable.Constraints.Add(constraint);
							// The constraint is registered in both lists that the table keeps.
							parentTable.ConstraintsWithoutKeys.Add(constraint);
						}
						constraint.Condition = defaultValueString;
						return new ValidationResult(true, false, null);
					}
					// A column that is not yet created falls through to the base handling with the
					// raw value.
					break;
			}
			return base.ModifyObject(propertyName, value);
		}	// ModifyObject

		/// <summary> Returns the value of a property of the lastly validated object. </summary>
		/// <returns> The value of the property. </returns>
		public override object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case "DataType":
					// A computed column shows a bracketed label, e.g. "<computed, persisted>",
					// built from resource strings instead of a type.
					if (this.DbColumn.IsComputed)
					{
						StringBuilder str = new StringBuilder(128);
						str.Append('<');
						str.Append(DbObjectSqlSR.ComputedColumn);
						if (this.DbColumn.IsPersisted)
							str.AppendFormat(", {0}", DbObjectSqlSR.PersistedColumn);
						str.Append('>');
						return str.ToString();
					}
					break;

				case "DataTypeName":
					// Length -1 is shown as the (max) form, but only for varchar, nvarchar and
					// varbinary.
					if (this.DbColumn.DataType.Length == -1)
					{
						if (this.DbColumn.DataType.Name == "varchar")
							return "varchar(max)";
						else if (this.DbColumn.DataType.Name == "nvarchar")
							return "nvarchar(max)";
						else if (this.DbColumn.DataType.Name == "varbinary")
							return "varbinary(max)";
					}
					else if (((SqlColumnType)this.DbColumn.DataType).IsUserDefined)
						return this.GetPropertyValue("DataType");
					break;

				case "Length":
					// Clamps the (max) marker -1 to 0 for display.
					return Math.Max(this.DbColumn.DataType.Length, 0);

				case "Collation":
					return this.DbColumn.Collation;

				case "IsIdentity":
					return this.SqlDbColumn.IsIdentity;

				case "IdentitySeed":
					return this.SqlDbColumn.IdentitySeed;

				case "IdentityIncrement":
					return this.SqlDbColumn.IdentityIncrement;

				case "IsNotForReplication":
					return this.SqlDbColumn.IsNotForReplication;

				case "DefaultValue":
					// A bound default object is shown as an escaped schema.name pair.
					if (!String.IsNullOrEmpty(this.SqlDbColumn.DefaultName))
					{
						return NameConverter.Build(SchemaObjectNameFormat.Escape,
							new string[] { this.SqlDbColumn.DefaultSchemaName, this.SqlDbColumn.DefaultName });
					}
					break;
			}
			return base.GetPropertyValue(propertyName);
		}	// GetPropertyValue

		public override void CreatePrimaryKey(DbColumn column)
		{
			SqlTable table = (SqlTable)column.OwnerObject;
			// The name is "PK_" plus the table name; a counter is appended until it clashes with
			// no constraint or index, e.g. PK_Orders, PK_Orders1, PK_Orders2.
			string baseName = base.NameConverter.Validate("PK_" + table.Name, ValidateOptions.Length | ValidateOptions.FirstAlpha | ValidateOptions.NoSpaces);
			string name = baseName;
			int i = 1;
			while (table.Constraints.IndexOf(name) > -1 || table.Indexes.IndexOf(name) > -1)
				name = baseName + i++.ToString();
			baseName = name;

			// The key is flagged as not created and is placed first in both the constraint list
			// and the index list.
			SqlUniqueKey nc = new SqlUniqueKey(ServiceManager.GetContainer(Constants.SqlProviderId), baseName, true, table);
			nc.IsNotCreated = true;
			nc.Columns.Add(column);

			table.PrimaryKey = nc;
			table.Constraints.Insert(0, nc);

			SqlRelationalIndex index = table.CreateKeyIndex(nc);
			table.Indexes.Insert(0, index);
			if (table.IsMemoryOptimized)
				index.StatisticsNorecompute = true;
		}

		protected override void SetDbColumn(DbColumn column)
		{
			base.SetDbColumn(column);
			// The cache is rebuilt on each call, so a column without a database leaves it empty
			// rather than stale.
			this.userTypeNames = new OrderedDictionary<string, SqlUserDataType>();

			SqlDatabase database = (SqlDatabase)base.DbColumn.Database;
			if (database == null)
				return; // Return if database is not found.

			// CreateChildren loads the user types before they are enumerated.
			database.UserDataTypes.CreateChildren(null, null, false, database.SchemaType, null);
			foreach (SqlUserDataType udt in database.UserDataTypes)
				this.userTypeNames.Add(udt.GetNameWithSchema(), udt);
		}	// SetDbColumn

		protected override void SetPrimary(bool primary)
		{
			base.SetPrimary(primary);
			SqlTable table = (SqlTable)base.DbColumn.OwnerObject;
			if (table.PrimaryKey == null)
				return; // Return, if primary key isn't specified.

			// The key index's columns are rebuilt in ascending order from the current key columns.
			int index = table.Indexes.IndexOf(table.PrimaryKey.Name);
			if (index > -1)
			{
				SqlIndex indexCorresponding = table.Indexes[index] as SqlIndex;
				if (indexCorresponding != null)
				{
					indexCorresponding.Columns.Clear();
					foreach (DbColumn linkColumn in table.PrimaryKey.Columns)
						indexCorresponding.AddColumn(linkColumn, DbIndex.SortOrderType.Ascending);
				}
			}
		}	// SetPrimary

		protected override IDbObjectModel GetRootObjectFromRepository(Devart.DbForge.Repository.IObjectRepository repository)
		{
			// Uses the first schema member of the repository root.
			return base.GetRootObjectFromRepository(repository).Members.GetMembersOfType(DbObjectType.Schema)[0];
		}	// GetRootObjectFromRepository

		protected override void SetupType(DbColumnType dataType, IDbObjectReference reference)
		{
			// A reference that is not a built-in type model is tried as a user type, in the parent
			// schema or else the server's default schema.
			if (!(reference.Object is IDataTypeModel))
			{
				string name = reference.Name;
				string schemaName = reference.Parent != null ? reference.Parent.Name :
					(base.DbColumn.ServerInformation.GetProperty("DefaultSchema") as string);
				SqlUserDataType userDefinedType = this.GetUserDefinedType(name, schemaName);
				if (userDefinedType != null)
				{
					// The column keeps the base type's name and takes its precision, scale and
					// length from the user type, with the user name and schema recorded on top.
					dataType.Name = userDefinedType.BaseType.Name;
					dataType.Precision = userDefinedType.Precision;
					dataType.Scale = userDefinedType.Scale;
					dataType.Length = userDefinedType.Length;

					SqlColumnType dt = (SqlColumnType)dataType;
					dt.UserDefinedName = name;
					dt.SchemaName = schemaName;
					return;
				}
			}
			base.SetupType(dataType, reference);
		}	// SetupType

		#endregion

		#region Private methods

		private SqlUserDataType GetUserDefinedType(string name, string schemaName)
		{
			SqlDatabase database = (SqlDatabase)base.DbColumn.Database;
			database.UserDataTypes.CreateChildren(null, null, false, database.SchemaType, null);
			foreach (SqlUserDataType udt in database.UserDataTypes)
			{
				// Both schema and name are compared through the name converter, and the first
				// match is returned.
				if (base.NameConverter.Compare(udt.SchemaName, schemaName, ValidateOptions.Length | ValidateOptions.FirstAlpha | ValidateOptions.NoSpaces) == 0
					&& base.NameConverter.Compare(udt.Name, name, ValidateOptions.Length | ValidateOptions.FirstAlpha | ValidateOptions.NoSpaces) == 0)
					return udt;
			}
			return null;
		}	// GetUserDefinedType

		private void SetIsIdentity(bool primary)
		{
			// Identity is adjusted only on columns that are not created yet.
			if (this.DbColumn.IsNotCreated)
			{
				SqlTable table = (SqlTable)this.DbColumn.OwnerObject;
				if (primary)
				{
					// A key made of one integer column becomes identity through ModifyObject,
					// which also sets it not nullable with seed 1.
					if (table.PrimaryKey.Columns.Count == 1 && this.DbColumn.DataType.IsInteger)
						this.ModifyObject("IsIdentity", true);
					else
					{
						// Otherwise identity is cleared on the first not-created key column only,
						// and the loop stops there.
						foreach (SqlColumn column in table.PrimaryKey.Columns)
						{
							if (column.IsNotCreated)
							{
								column.IsIdentity = false;
								break;
							}
						}
					}
				}
				else
					this.SqlDbColumn.IsIdentity = false;
			}
		}	// SetIsIdentity

		private SqlDefault GetDefaultObject(string value)
		{
			// The last part is the name and the part before it the schema, e.g. sales.DefZero
			// gives schema sales, while DefZero alone takes the column's schema.
			string[] names = this.NameConverter.Split(value, true, true);
			if (names.Length < 1)
				return null;
			string schemaName = names.Length > 1 ? names[names.Length - 2] : this.DbColumn.SchemaName;
			value = names[names.Length - 1];

			SqlDatabase database = (SqlDatabase)this.DbColumn.ConnectionSupport.FindDatabase(this.DbColumn.OwnerObject.Owner, null);
			database.Defaults.CreateChildren(null, null, false, this.DbColumn.ConnectionSupport.SchemaType, null);
			foreach (SqlDefault dtValue in database.Defaults)
			{
				// Name and schema match without regard to case, and the default must share the
				// table's owner.
				if (dtValue.Name.Equals(value, StringComparison.InvariantCultureIgnoreCase)
					&& dtValue.SchemaName.Equals(schemaName, StringComparison.InvariantCultureIgnoreCase)
					&& dtValue.Owner == this.DbColumn.OwnerObject.Owner)
					return dtValue;
			}
			return null;
		}	// GetDefaultObject

		#endregion
	}	// SqlColumnValidator
}	// DbColumnValidation
