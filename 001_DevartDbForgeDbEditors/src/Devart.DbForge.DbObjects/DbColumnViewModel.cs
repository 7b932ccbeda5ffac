/*
 * Exposes a single table column as editable properties for a property grid, reading and writing
 * through the wrapped DbColumn and its owning DbTable. Each setter skips unchanged values, updates
 * the model and raises a property-changed notification. Some setters also publish shared events so
 * other view models of the same column can refresh. The primary-key and unique flags come from the
 * table's constraints, and toggling the primary flag creates, extends, shrinks or removes the
 * table's primary key. Data type text is parsed by running it through a script parser as a
 * one-column table, and a new column's name can pick its type once from registered name
 * heuristics.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Devart.DbForge;
using Devart.DbForge.DbObjectModels;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// A DbColumn wrapper to edit database column in property grid of DbForge.
	/// </summary>
	public class DbColumnViewModel : DbObjectViewModel
	{
		public DbColumnViewModel() {}

		/// <summary>
		/// Maps a word that may appear in a column name to a type string. It is filled through
		/// AddHeuristic and consumed once by CreateHeuristicFromName, which empties it.
		/// </summary>
		private Dictionary<string, string> heuristicToDataType = new Dictionary<string, string>();

		public const string MainCategory = "Main";
		/// <summary>
		/// Its value equals the DataType property name, so setters that raise
		/// OnPropertyChanged(DataTypeCategory) notify the DataType property.
		/// </summary>
		public const string DataTypeCategory = "DataType";
		/// <summary>
		/// Its value equals the Computed property name, so SetComputed notifies that property
		/// through this constant.
		/// </summary>
		public const string ComputedCategory = "Computed";
		public const string MiscellaneousCategory = "Miscellaneous";

		/// <summary>
		/// Reads membership in the table's primary-key constraint rather than a column flag;
		/// setting it edits that constraint through SetPrimary.
		/// </summary>
		[Category(MainCategory)]
		public bool IsPrimary
		{
			get { return IsInPrimaryKey; }
			set
			{
				if (IsPrimary == value)
					return;

				SetPrimary(value);
				OnPropertyChanged(nameof(IsPrimary));
			}
		}

		public virtual bool IsPrimaryEnabled
		{
			get { return true; }
		}

		[Category(MainCategory)]
		public string Name
		{
			get
			{
				if (DbObject != null)
					return DbObject.Name;
				else
					return String.Empty;
			}
			set
			{
				if (Name == value)
					return;

				if (String.IsNullOrEmpty(value))
					throw new MessageException(DbErrorsRes.DbColumnEditorForm_EmptyName);

				string normalizedName = NameConverter.NormalizeObjectName(value);

				// The value is normalized first, so typing a name that normalizes to the current
				// name does nothing.
				if (Name == normalizedName)
					return;

				// The duplicate check leaves out this column itself and follows the table's case
				// sensitivity: on an insensitive table, renaming to "ID" fails when another column
				// is named "id".
				IEnumerable<string> columnNamesExceptSelected = Table.Columns.Cast<IDbObject>().Where(col => col != DbObject).Select(col => col.Name);
				if (columnNamesExceptSelected.Any(colName => String.Compare(colName, normalizedName, Table.Columns.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) == 0))
					throw new MessageException(String.Format(System.Globalization.CultureInfo.CurrentCulture, DbErrorsRes.DbColumnEditorForm_ColumnExists, normalizedName));

				this.DbObject.Name = normalizedName;
				// May also change DataType for columns not yet created; see
				// CreateHeuristicFromName.
				CreateHeuristicFromName();
				OnPropertyChanged(nameof(Name));
			}
		}

		public virtual bool IsNameEnabled
		{
			get { return true; }
		}
		
		[Category(DataTypeCategory)]
		public string DataType
		{
			get
			{
				if (DbObject == null)
					return String.Empty;
				return GetDataType();
			}
			set
			{
				if (DataType == value)
					return;

				// false selects parsing the full type text, such as "varchar(50)", rather than
				// renaming the type.
				SetDataType(false, value);
				// DataTypeCategory is "DataType", so this notifies the DataType property as well
				// as DataTypeName.
				OnPropertyChanged(DataTypeCategory);
				OnPropertyChanged(nameof(DataTypeName));
			}
		}

		[Category(DataTypeCategory)]
		public string DataTypeName
		{
			get
			{
				if (DbObject != null)
					return GetDataTypeName();
				else
					return String.Empty;
			}
			set
			{
				if (DataTypeName == value)
					return;

				// true renames the current type object in place, keeping its other settings.
				SetDataType(true, value);
				OnPropertyChanged(DataTypeCategory);
				OnPropertyChanged(nameof(DataTypeName));
			}
		}

		public virtual bool IsDataTypeEnabled
		{
			get { return DbObject != null; }
		}

		[Category(MiscellaneousCategory)]
		public bool NotNull
		{
			get
			{
				// Reports true when no column is wrapped.
				return DbObject == null || !Column.Nullable;
			}
			set
			{
				if (NotNull == value)
					return;

				Column.Nullable = !value;
				// Published so other view models for the same column refresh;
				// SameReferenceEventFilter drops the event for this sender.
				ServiceManager.Events.GetEvent<DbColumnNotNullChangedEvent>().Publish(this, Column);
				OnPropertyChanged(nameof(NotNull));
			}
		}

		public virtual bool IsNotNullEnabled
		{
			// A primary-key column's nullability can't be edited here, and Unique below follows
			// the same rule.
			get { return !IsPrimary; }
		}

		[Category(MiscellaneousCategory)]
		public string DefaultValue
		{
			get
			{
				if (DbObject != null)
					return GetDefaultValue();
				else
					return String.Empty;
			}
			set
			{
				if (DefaultValue == value)
					return;

				SetDefaultValue(value);
				OnPropertyChanged(nameof(DefaultValue));
			}
		}

		public virtual bool IsDefaultValueEnabled
		{
			get { return true; }
		}

		[Category(MiscellaneousCategory)]
		public string Comment
		{
			get
			{
				if (DbObject != null)
					return Column.Comment;
				else
					return String.Empty;
			}
			set
			{
				if (Comment == value)
					return;

				Column.Comment = value;
				OnPropertyChanged(nameof(Comment));
			}
		}

		public virtual bool IsCommentEnabled
		{
			get { return true; }
		}

		[Category(MainCategory)]
		public bool Unique
		{
			get
			{
				// True when the column's own flag is set or the column belongs to a UniqueKey
				// constraint. The setter changes only the flag, so a column inside a unique key
				// still reads as Unique after the flag is cleared.
				return DbObject != null && (Column.IsUnique || IsInUniqueKey);
			}
			set
			{
				if (Unique == value)
					return;

				Column.IsUnique = value;
				OnPropertyChanged(nameof(Unique));
			}
		}

		public virtual bool IsUniqueEnabled
		{
			get { return !IsPrimary; }
		}

		public virtual string ComputedName
		{
			get { return DbEditorsSR.Computed; }
		}

		[Category(DataTypeCategory)]
		public int Precision
		{
			get
			{
				return Column.Precision;
			}
			set
			{
				if (Precision == value)
					return;

				Column.Precision = value;
				OnPropertyChanged(nameof(Precision));
			}
		}

		public virtual bool IsPrecisionEnabled
		{
			// Enabled only when the current data type reports that Precision has effect; Scale and
			// Length follow the same pattern.
			get { return Column.DataType.PropertyHasEffect("Precision"); }
		}

		[Category(DataTypeCategory)]
		public int Scale
		{
			get
			{
				return Column.Scale;
			}
			set
			{
				if (Scale == value)
					return;

				Column.Scale = value;
				OnPropertyChanged(nameof(Scale));
			}
		}

		public virtual bool IsScaleEnabled
		{
			get { return Column.DataType.PropertyHasEffect("Scale"); }
		}

		[Category(DataTypeCategory)]
		public int Length
		{
			get
			{
				return Column.Length;
			}
			set
			{
				if (Length == value)
					return;

				Column.Length = value;
				OnPropertyChanged(nameof(Length));
			}
		}

		public virtual bool IsLengthEnabled
		{
			get { return Column.DataType.PropertyHasEffect("Length"); }
		}

		[Category(ComputedCategory)]
		public bool Computed
		{
			get
			{
				return DbObject != null && Column.IsComputed;
			}
			set
			{
				// SetComputed does the change check and the notification, so subclasses can
				// override both.
				SetComputed(value);
			}
		}

		public virtual bool IsComputedVisible
		{
			get { return DbObject.ServerInformation.IsPropertySupported("SupportsComputedColumns"); }
		}

		[Category(ComputedCategory)]
		public bool Persisted
		{
			get
			{
				return Column.IsPersisted;
			}
			set
			{
				if (Persisted == value)
					return;

				Column.IsPersisted = value;
				OnPropertyChanged(nameof(Persisted));
			}
		}

		[Category(ComputedCategory)]
		public string ComputeExpression
		{
			get
			{
				return Column.ComputeExpression;
			}
			set
			{
				if (ComputeExpression == value)
					return;

				Column.ComputeExpression = value;
				OnPropertyChanged(nameof(ComputeExpression));
			}
		}

		public bool IsComputedOptionsEnabled
		{
			// Persisted and ComputeExpression can be edited only while the column is computed.
			get { return Computed; }
		}
		
		protected virtual bool IsInUniqueKey
		{
			get
			{
				// True when any UniqueKey constraint of the table contains this column; with no
				// wrapped column the result is false.
				if (DbObject != null)
					return Table.Constraints.Cast<IDbConstraint>().Where(constr => constr.Type == "UniqueKey").FirstOrDefault(constr => constr.Columns.IndexOf(Column) > -1) != null;
				else
					return false;
			}
		}

		protected bool IsInPrimaryKey
		{
			get
			{
				if (DbObject == null)
					return false;

				// SingleOrDefault throws if the table holds more than one constraint of type
				// "Primary"; GetPrimaryKey relies on the same rule.
				var pk = Table.Constraints.Cast<IDbConstraint>().SingleOrDefault(constr => constr.Type == "Primary");
				return pk != null && pk.Columns.IndexOf(Column) > -1;
			}
		}

		protected DbColumn Column
		{
			get { return (DbColumn)DbObject; }
		}
		
		protected DbTable Table
		{
			get
			{
				if (DbObject != null)
					return (DbTable)DbObject.OwnerObject;
				else
					return null;
			}
		}

		public virtual List<string> GetAvailableColumnDataTypes()
		{
			if (DbObject == null)
				return new List<string>();

			// Names of the types offered by the current data type, sorted with the default string
			// comparison.
			var result = Column.DataType.GetNames().ToList();
			result.Sort();
			return result;
		}

		protected override void SubscribeEvents(bool subscribe)
		{
			base.SubscribeEvents(subscribe);
			if (subscribe)
			{
				// Only events about this column from other senders reach the handlers, per
				// SameReferenceEventFilter. Passing false removes both handlers.
				ServiceManager.Events.GetEvent<DbColumnNotNullChangedEvent>().Subscribe(UpdateNotNull, SameReferenceEventFilter);
				ServiceManager.Events.GetEvent<DbColumnUniqueChangedEvent>().Subscribe(UpdateUnique, SameReferenceEventFilter);
			}
			else
			{
				ServiceManager.Events.GetEvent<DbColumnNotNullChangedEvent>().Unsubscribe(UpdateNotNull);
				ServiceManager.Events.GetEvent<DbColumnUniqueChangedEvent>().Unsubscribe(UpdateUnique);
			}
		}

		protected virtual string GetDefaultValue()
		{
			return Column.DefaultValue;
		}

		protected virtual void SetDefaultValue(string value)
		{
			Column.DefaultValue = value;
		}

		protected virtual void SetPrimary(bool newValue)
		{
			DbUniqueKey uniqueKey = GetPrimaryKey();
			if (uniqueKey != null)
				EditHelper.IsNameAutoGenerated(uniqueKey);

			// Setting the flag creates a primary key on this column if the table has none, and
			// otherwise adds the column to the existing key.
			if (newValue)
			{
				if (uniqueKey == null)
				{
					uniqueKey = CreatePrimaryKey(Column);
					// The new key goes first in the constraint list, is recorded as the table's
					// PrimaryKey, and a constraint-added event is published.
					Table.Constraints.Insert(0, uniqueKey);
					Table.PrimaryKey = uniqueKey;
					ServiceManager.Events.GetEvent<DbConstraintAddedEvent>().Publish(this, uniqueKey);
				}
				else
				{
					ViewModelHelper.AddColumnToConstraint(Column, uniqueKey);
				}
			}
			else
			{
				// Clearing the flag requires an existing key. A key of one column is removed
				// whole, so a key (A) is deleted, while a key (A, B) just loses A.
				Devart.Guard.ArgumentNotNull(uniqueKey, "Primary key not found");

				if (uniqueKey.Columns.Count < 2)
				{
					DeletePrimaryKey(uniqueKey);
					ServiceManager.Events.GetEvent<DbConstraintRemovedEvent>().Publish(this, uniqueKey);
					uniqueKey = null;
				}
				else
					ViewModelHelper.RemoveColumnFromConstraint(Column, uniqueKey);
			}
		}

		protected virtual DbUniqueKey CreatePrimaryKey(IDbColumn initialColumn)
		{
			DbUniqueKey newUniqueKey = (DbUniqueKey)Table.CreateConstraint("Primary");
			// Marked as not yet created in the database. Its name is generated after the column is
			// added, from the key and the table's current indexes and constraints.
			newUniqueKey.IsNotCreated = true;
			newUniqueKey.AddColumn(initialColumn);
			newUniqueKey.Name = EditHelper.GenerateName(newUniqueKey, DbObjectViewModelHelper.GetIndexesAndConsrtaints(Table));
			
			return newUniqueKey;
		}

		protected virtual void DeletePrimaryKey(DbUniqueKey uniqueKey)
		{
			// Removes the constraint and clears the table's PrimaryKey reference together, undoing
			// both assignments SetPrimary makes when it creates a key.
			Table.Constraints.Remove(uniqueKey);
			Table.PrimaryKey = null;
		}

		protected DbUniqueKey GetPrimaryKey()
		{
			return Table.Constraints.Cast<IDbConstraint>().SingleOrDefault(constr => constr.Type == "Primary") as DbUniqueKey;
		}
		
		protected virtual DbColumnType ParseDataTypeText(string dataType)
		{
			// Parses the type text with the provider's container by wrapping it in a script, so
			// "varchar(50)" becomes "create table TableName(ColumnName varchar(50))".
			IIocContainer fc = ServiceManager.GetContainer(DbObject.ConnectionSupport.Provider);

			string scriptText = string.Format("create table TableName(ColumnName {0})", dataType);
			Location location = new Location(LocationType.None, "{EEA236AA-544E-4E43-AD00-17333722755D}", DbObject.ConnectionSupport.Provider);
			IDbObjectSourceConnection connection = fc.Resolve<IDbObjectSourceConnection>("ScriptSource", scriptText, location);
			// The column's schema and database become the default owners while the script is read.
			if (Column.SchemaName != null)
				connection.DefaultOwners[DbObjectType.Schema] = Column.SchemaName;
			connection.DefaultOwners[DbObjectType.Database] = Column.OwnerObject.Owner;
			var options = new Repository.RepositoryOptions(connection);
			var repository = fc.Resolve<Repository.IObjectRepository>(options);
			repository.Mapper = fc.Resolve<Repository.IObjectMapper>("ScriptMapper", connection);
			repository.Fill(null);

			var root = GetRootObjectFromRepository(repository);
			// The parse must yield a root with a table that holds a column; indexing [0] throws
			// otherwise.
			var table = root.Members.GetMembersOfType(DbObjectType.Table)[0];
			var column = (IColumnModel)table.Members.GetMembersOfType(DbObjectType.Column)[0];
			// Subclasses may return a ready type through ExtractSpecificType. Otherwise a clone of
			// the current type, not the current type itself, is initialized from the parsed model.
			var dataType1 = ExtractSpecificType(column.DataType);
			if (dataType1 != null)
				return dataType1;
			
			var type = (DbColumnType)Column.DataType.Clone();
			SetupType(type, column.DataType);
			return type;
		}

		protected virtual IDbObjectModel GetRootObjectFromRepository(Repository.IObjectRepository repository)
		{
			// Returns the first Database root; it is virtual so subclasses can pick another root.
			return repository.GetRootObjects(DbObjectType.Database)[0];
		}
		
		protected void AddHeuristic(DbColumnType columnType, params string[] columnNames)
		{
			AddHeuristic(columnType.GetTypeString(), columnNames);
		}

		/// <summary>
		/// Each name becomes a key, and Dictionary.Add throws ArgumentException if a name is
		/// registered twice.
		/// </summary>
		protected void AddHeuristic(string typeString, params string[] columnNames)
		{
			foreach (string columnName in columnNames)
			{
				heuristicToDataType.Add(columnName, typeString);
			}
		}

		protected virtual DbColumnType ExtractSpecificType(IDbObjectReference typeFromModel)
		{
			return null;
		}

		protected virtual void SetupType(DbColumnType type, IDbObjectReference typeReference)
		{
			var typeModel = typeReference.Object as IDataTypeModel;
			// References that don't resolve to a data type model are rejected as an invalid data
			// type.
			if (typeModel == null)
				throw new MessageException(DbErrorsRes.DbColumn_InvalidDataType);
			type.InitializeFromModel(typeModel);
		}

		protected virtual string GetDataType()
		{
			return Column.DataType.GetTypeString();
		}

		protected virtual string GetDataTypeName()
		{
			return Column.DataType.Name;
		}

		protected virtual void SetComputed(bool value)
		{
			if (Computed == value)
				return;

			Column.IsComputed = value;
			// ComputedCategory is "Computed", the property's name, so this notifies the Computed
			// property.
			OnPropertyChanged(ComputedCategory);
		}

		protected virtual void SetDataType(bool isName, string value)
		{
			// The type's Length applicability and its string/binary kind are recorded before the
			// change, so a switch of type family can be detected afterwards.
			bool wasPropertyLength = Column.DataType.PropertyHasEffect("Length");
			bool wasString = Column.DataType.IsString;
			bool wasBinary = Column.DataType.IsBinary;
			if (isName)
			{
				Column.DataType.Name = value;
				// Renaming int to varchar, for example, makes Length take effect, so Length is
				// reset to the type's default length.
				if (wasPropertyLength != Column.DataType.PropertyHasEffect("Length") || wasString != Column.DataType.IsString || wasBinary != Column.DataType.IsBinary)
					Length = Column.DataType.DefaultLength;
			}
			else
			{
				if (String.IsNullOrWhiteSpace(value))
					throw new MessageException(DbErrorsRes.DbColumn_InvalidDataType);
				
				Column.DataType = ParseDataTypeText(value);
				// Text without '(' carries no explicit size, so "varchar" gets the default length
				// while "varchar(20)" keeps the parsed 20.
				if (Column.DataType.PropertyHasEffect("Length") && !value.Contains('('))
				{
					Length = Column.DataType.DefaultLength;
				}
			}
			// Unset precision and scale fall back to the type's defaults, or to 0 when the type
			// has none. They are set through the properties, so each raises its own notification.
			if (!Column.DataType.Precision.HasValue && NeedSetDefaultPrecision(Column.DataType))
				Precision = Column.DataType.DefaultPrecision.GetValueOrDefault();

			if (!Column.DataType.Scale.HasValue)
				Scale = Column.DataType.DefaultScale.GetValueOrDefault();
		}

		/// <summary>
		/// Hook for subclasses; the base returns true, so a missing precision is always filled.
		/// </summary>
		protected virtual bool NeedSetDefaultPrecision(DbColumnType dataType)
		{
			return true;
		}

		private void UpdateNotNull(IDbColumn arg)
		{
			OnPropertyChanged(nameof(NotNull));
		}

		private void UpdateUnique(IDbColumn arg)
		{
			OnPropertyChanged(nameof(Unique));
		}

		private void UpdatePrimary(KeyValuePair<IDbColumn, IDbConstraint> column)
		{
			// Refreshes both the primary flag and the NotNull enablement that depends on it.
			OnPropertyChanged(nameof(IsNotNullEnabled));
			OnPropertyChanged(nameof(IsPrimary));
		}

		private bool SameReferenceEventFilter(object sender, IDbConstraint constraint)
		{
			// Rejects events this instance sent itself and anything without an owning table.
			// Otherwise it accepts only constraints of this column's table that contain this
			// column.
			if (DbObject == null || DbObject.OwnerObject == null || constraint == null || constraint.OwnerObject == null || sender == this)
				return false;

			return DbObject.OwnerObject == constraint.OwnerObject && constraint.Columns.IndexOf(DbObject) >= 0;
		}

		private bool SameReferenceEventFilter(object sender, KeyValuePair<IDbColumn, IDbConstraint> pair)
		{
			// Accepts only pairs whose key is this column and whose sender is another instance.
			if (DbObject == null || sender == this)
				return false;

			return DbObject == pair.Key;
		}

		private void CreateHeuristicFromName()
		{
			// Runs only for columns not yet created and only while heuristics remain. The map is
			// cleared after one run whether or not a key matched, so later renames keep the type.
			if (heuristicToDataType.Keys.Count == 0 || !DbObject.IsNotCreated)
				return;

			foreach (string heuristic in heuristicToDataType.Keys)
			{
				// Keys are used as regular expression patterns, matched case-insensitively as
				// whole words: "date" matches "Order Date" but not "Updated".
				var regex = new Regex(String.Format(@"\b{0}\b", heuristic), RegexOptions.IgnoreCase);
				if (regex.IsMatch(Name))
				{
					// Assigning DataType goes through the parsing setter, and the first matching
					// key found in the dictionary wins.
					DataType = heuristicToDataType[heuristic];
					break;
				}
			}

			heuristicToDataType.Clear();
		}
	}
}
