using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// Base of the object model: names, owner, state against the server, describing from the server's catalog,
	/// deep copies (owned children are copied, references among them follow the copy).
	/// </summary>
	public abstract class DbObject : IDbObject
	{
		private string name;
		private string owner;
		private string schemaName;
		private IDataConnectionSupport connectionSupport;
		/// <summary>
		/// Names of described groups, in any case; "*" stands for all of them.
		/// </summary>
		private HashSet<string> describedGroups = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// A new object is taken as not yet on the server and independent until it is described.
		/// </summary>
		protected DbObject(IIocContainer container, string name, DbObject ownerObject)
		{
			Container = container;
			this.name = name;
			OwnerObject = ownerObject;
			IsNotCreated = true;
			ObjectState = DbObjectState.Independent;
		}

		public IIocContainer Container { get; private set; }

		public virtual string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string OldName { get; set; }

		/// <summary>
		/// The database of the object; the owner object's when not set.
		/// </summary>
		public virtual string Owner
		{
			// Walks up the owners: a column's database is its table's, and a table's is its
			// database object's name.
			get { return owner ?? (OwnerObject is DbDatabase ? OwnerObject.Name : OwnerObject?.Owner); }
			set { owner = value; }
		}

		public virtual string SchemaName
		{
			// Parts take their owner's schema; a database gives none.
			get { return schemaName ?? (OwnerObject is DbDatabase ? null : OwnerObject?.SchemaName); }
			set { schemaName = value; }
		}

		public DbObject OwnerObject { get; set; }

		IDbObject IDbObject.OwnerObject => OwnerObject;

		/// <summary>
		/// Kind of the object: the class name without the provider prefix ("Table", "Column", …).
		/// </summary>
		public virtual string ObjectType
		{
			get
			{
				string type = GetType().Name;
				// "SqlColumn" and "DbColumn" both give "Column"; a name with neither prefix stays
				// as it is.
				return type.StartsWith("Sql", StringComparison.Ordinal) || type.StartsWith("Db", StringComparison.Ordinal) ? type.Substring(type.StartsWith("Db", StringComparison.Ordinal) ? 2 : 3) : type;
			}
		}

		/// <summary>
		/// The server's identifier of the object (object_id, index_id, column_id, database_id, …).
		/// </summary>
		public object ObjectId { get; set; }

		public bool IsNotCreated { get; set; }

		public bool IsSystem { get; set; }

		public DbObjectState ObjectState { get; set; }

		public IDataConnectionSupport ConnectionSupport
		{
			// Inherited from the owner when not set.
			get { return connectionSupport ?? OwnerObject?.ConnectionSupport; }
			set { connectionSupport = value; }
		}

		public ServerInformation ServerInformation => ConnectionSupport?.ServerInformation;

		public SchemaType SchemaType => ConnectionSupport?.SchemaType ?? SchemaType.Generic;

		/// <summary>
		/// True for objects named within a schema (tables, views, routines, triggers), false for their parts.
		/// </summary>
		public virtual bool IsSchemaObject => OwnerObject == null || OwnerObject is DbDatabase;

		public virtual bool CanRename => !IsSystem;

		public virtual bool SupportsRefactoring => false;

		public string ValidName => NameConverter.Validate(Name ?? string.Empty, ValidateOptions.AllowQuotes);

		protected ISchemaObjectNameConverter NameConverter
		{
			get
			{
				// Falls back to SchemaObjectNameConverter.Default where no converter is
				// registered.
				IIocContainer container = Container ?? (ConnectionSupport != null ? ServiceManager.GetContainer(ConnectionSupport.Provider) : null);
				return container != null && container.IsRegistered<ISchemaObjectNameConverter>() ? container.Resolve<ISchemaObjectNameConverter>() : SchemaObjectNameConverter.Default;
			}
		}

		/// <summary>
		/// Quoted name with its database and schema for schema objects, with its owner's full name for parts.
		/// </summary>
		public virtual string FullName
		{
			get
			{
				if (!IsSchemaObject)
					return OwnerObject.FullName + "." + NameConverter.QuoteName(Name);
				return NameConverter.Build(Owner, SchemaName, Name);
			}
		}

		/// <summary>
		/// The database the object is in: the owning database object or the connection's database named <see cref="Owner"/>.
		/// </summary>
		public virtual DbDatabase Database
		{
			get
			{
				for (DbObject item = this; item != null; item = item.OwnerObject)
					if (item is DbDatabase)
						return (DbDatabase)item;
				// Outside a database object, looked up by Owner, or by the connection's database
				// when Owner is null.
				return ConnectionSupport?.FindDatabase(Owner ?? ConnectionSupport.Database, null);
			}
		}

		/// <summary>
		/// Renames the object in the model (the server's object is renamed by a script).
		/// </summary>
		public virtual void Rename(string newName)
		{
			// OldName keeps the first name: renamed from A to B and then to C, it stays A.
			if (OldName == null)
				OldName = Name;
			Name = newName;
		}

		/// <summary>
		/// Forgets what was read, so that the next <see cref="Describe(bool, object)"/> reads the server again.
		/// </summary>
		public void ResetDescribe()
		{
			describedGroups.Clear();
		}

		/// <summary>
		/// A name made of the kind's prefix and the owner's name (PK_Table, IX_Table, …).
		/// </summary>
		public virtual string GenerateDefaultName()
		{
			// The owner's name follows: a primary key of Person gives PK_Person and a unique key
			// KEY_Person; other kinds use ObjectType, e.g. Trigger_Person.
			string prefix = this is DbUniqueKey ? (((DbUniqueKey)this).IsPrimary ? "PK" : "KEY") : this is DbForeignKey ? "FK" : this is DbCheckConstraint ? "CK" : this is DbIndex ? "IX" : ObjectType;
			return OwnerObject != null ? prefix + "_" + OwnerObject.Name : prefix;
		}

		/// <summary>
		/// Takes "schema.name" criteria apart: the name is returned and the schema given out, both ready for a
		/// string literal.
		/// </summary>
		public static string AnalyzeCriteria(object[] criteria, out string schema, ISchemaObjectNameConverter converter)
		{
			// Only criteria[0] counts: "dbo.Person" gives Person and dbo, and of "db.dbo.Person"
			// the last two parts are used. Missing criteria give empty strings.
			string[] parts = converter.Split(criteria != null && criteria.Length > 0 ? Convert.ToString(criteria[0], System.Globalization.CultureInfo.InvariantCulture) : string.Empty);
			schema = parts.Length > 1 ? converter.DoubleStringQuote(parts[parts.Length - 2]) : string.Empty;
			return parts.Length > 0 ? converter.DoubleStringQuote(parts[parts.Length - 1]) : string.Empty;
		}

		/// <summary>
		/// Writes the object's simple properties as attributes of an element named after its kind.
		/// </summary>
		public void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement(ObjectType);
			foreach (PropertyInfo property in SimpleProperties())
			{
				object value = property.GetValue(this);
				if (value != null)
					writer.WriteAttributeString(property.Name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
			}
			// The column's type is not a simple property, so it is written as its type string.
			if (this is DbColumn)
				writer.WriteAttributeString("DataType", ((DbColumn)this).DataType.GetTypeString());
			writer.WriteEndElement();
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			reader.MoveToContent();
			foreach (PropertyInfo property in SimpleProperties())
			{
				string text = reader.GetAttribute(property.Name);
				if (text != null)
				{
					// Nullable properties take their underlying type; enums are read by name.
					Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
					property.SetValue(this, type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			string dataType = reader.GetAttribute("DataType");
			if (dataType != null && this is DbColumn)
			{
				// "decimal(18, 2)" gives decimal, 18 and 2; "nvarchar(max)" gives nvarchar and
				// max; "int" gives only the name.
				System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(dataType, @"^(.+?)(?:\((max|\d+)(?:,\s*(\d+))?\))?$");
				DbColumnType type = ((DbColumn)this).DataType;
				type.Name = match.Groups[1].Value;
				if (match.Groups[2].Success)
				{
					// max is stored as -1.
					int number = match.Groups[2].Value == "max" ? -1 : int.Parse(match.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture);
					// A single number is the length where the type has one, else the precision,
					// else the scale.
					if (type.PropertyHasEffect("Length"))
						type.Length = number;
					else if (type.PropertyHasEffect("Precision"))
						type.Precision = number;
					else
						type.Scale = number;
				}
				if (match.Groups[3].Success)
					type.Scale = int.Parse(match.Groups[3].Value, System.Globalization.CultureInfo.InvariantCulture);
			}
			// Moves past the element.
			reader.Read();
		}

		private IEnumerable<PropertyInfo> SimpleProperties()
		{
			// Only read-write, non-indexed properties of primitive, enum, string, decimal or
			// nullable type.
			return GetType().GetProperties().Where(property => property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0 && property.Name != "ObjectId"
				&& (property.PropertyType.IsPrimitive || property.PropertyType.IsEnum || property.PropertyType == typeof(string) || property.PropertyType == typeof(decimal) || Nullable.GetUnderlyingType(property.PropertyType) != null));
		}

		public string GetNameWithSchema()
		{
			return NameConverter.Build(SchemaName, Name);
		}

		#region Describing

		public bool Describe(bool force, object options = null)
		{
			return Describe(null, force, options);
		}

		/// <summary>
		/// Reads the object's <paramref name="groups"/> (all when null) from the server; false when the object is not
		/// on the server or nothing was to be read.
		/// </summary>
		public virtual bool Describe(ICollection<string> groups, bool force, object options = null)
		{
			// Read as (IsNotCreated && ObjectId == null) || no connection, so an object with an id
			// is read even when marked not created.
			if (IsNotCreated && ObjectId == null || ConnectionSupport == null)
				return false;
			ICollection<string> wanted = groups ?? new[] { "*" };
			// Without force, groups already read are not read again; a "*" read counts for all of
			// them.
			if (!force && wanted.All(IsGroupDescribed))
				return false;
			IDbObjectLoader loader = ConnectionSupport as IDbObjectLoader;
			if (loader == null)
				return false;
			if (!loader.Load(this, groups))
			{
				// A failed load means the object is gone only for an object read before; a new
				// object just returns false.
				if (IsNotCreated)
					return false;
				throw new NotExistedException(FullName);
			}
			foreach (string group in wanted)
				describedGroups.Add(group);
			IsNotCreated = false;
			ObjectState = DbObjectState.Existing;
			return true;
		}

		public bool PartialDescribe(bool force, string[] groups)
		{
			return Describe(groups, force);
		}

		/// <summary>
		/// Reads the object as <paramref name="target"/>, its edited copy, was read, to compare them: the copy keeps its edits.
		/// </summary>
		public void DescribeAs(IDbObject target, object options)
		{
			Describe(false, options);
		}

		public bool IsGroupDescribed(string group)
		{
			return describedGroups.Contains("*") || describedGroups.Contains(group);
		}

		public void SetGroupDescribed(string group, bool described)
		{
			if (described)
				describedGroups.Add(group);
			else
				describedGroups.Remove(group);
		}

		/// <summary>
		/// The object's state; an object not yet created is <see cref="DbObjectState.Existing"/> when the server already
		/// has an object of its name.
		/// </summary>
		public DbObjectState GetObjectState()
		{
			IDbObjectLoader loader = ConnectionSupport as IDbObjectLoader;
			// Loaded into a shallow copy so this object keeps its values; only schema objects and
			// objects with no owner are checked.
			if (IsNotCreated && loader != null && (IsSchemaObject || OwnerObject == null) && loader.Load((DbObject)MemberwiseClone(), new[] { "Id" }))
				return DbObjectState.Existing;
			return ObjectState;
		}

		/// <summary>
		/// Throws <see cref="NotExistedException"/> when the object read from the server is no longer there.
		/// </summary>
		public virtual void CheckObjectValid()
		{
			IDbObjectLoader loader = ConnectionSupport as IDbObjectLoader;
			if (!IsNotCreated && (IsSchemaObject || OwnerObject == null) && loader != null && !loader.Load((DbObject)MemberwiseClone(), new[] { "Id" }))
				throw new NotExistedException(FullName);
		}

		#endregion

		#region Copying

		private static IEnumerable<FieldInfo> Fields(Type type)
		{
			// DeclaredOnly at each level, since GetFields does not return a base type's private
			// fields.
			for (; type != null && type != typeof(object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return field;
		}

		private static object CopyValue(object value)
		{
			// Strings and arrays are kept as they are; column types and other ICloneable values
			// are cloned.
			if (value is DbColumnType || value is ICloneable && !(value is string) && !(value is Array))
				return ((ICloneable)value).Clone();
			Type type = value?.GetType();
			// A list is copied shallow, its items shared.
			if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type, value);
			// Dictionaries and hash sets keep their comparer, so the case-insensitive described
			// groups stay case-insensitive.
			if (type != null && type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Dictionary<,>) || type.GetGenericTypeDefinition() == typeof(HashSet<>)))
				return Activator.CreateInstance(type, value, type.GetProperty("Comparer").GetValue(value));
			return value;
		}

		/// <summary>
		/// Copies this object's values into <paramref name="copy"/> and copies its owned children under it.
		/// </summary>
		private void CopyInto(DbObject copy, Dictionary<DbObject, DbObject> map)
		{
			// Registered before the fields are copied, so references to this object anywhere in
			// the tree can be remapped to the copy.
			map[this] = copy;
			// Only fields the copy has (a target of a base type lacks a subclass's); delegates
			// such as event handlers are not copied.
			foreach (FieldInfo field in Fields(GetType()).Where(field => field.DeclaringType.IsInstanceOfType(copy) && !typeof(Delegate).IsAssignableFrom(field.FieldType)))
			{
				object value = field.GetValue(this);
				DbObjectCollection collection = value as DbObjectCollection;
				if (collection != null)
				{
					DbObjectCollection children = collection.CreateEmpty(copy);
					foreach (DbObject child in collection)
					{
						// A collection that does not own its items keeps the originals, remapped
						// afterwards to copies where there are some.
						if (!collection.OwnsItems)
						{
							children.AddReference(child);
							continue;
						}
						// A shallow clone whose fields CopyInto then overwrites with copies.
						DbObject childCopy = (DbObject)child.MemberwiseClone();
						child.CopyInto(childCopy, map);
						childCopy.OwnerObject = copy;
						children.AddReference(childCopy);
					}
					value = children;
				}
				else if (value is DbObject && ((DbObject)value).OwnerObject == this)
				{
					DbObject part = (DbObject)value;
					DbObject partCopy = (DbObject)part.MemberwiseClone();
					part.CopyInto(partCopy, map);
					partCopy.OwnerObject = copy;
					value = partCopy;
				}
				else if (field.Name != "<OwnerObject>k__BackingField")
				{
					value = CopyValue(value);
					// Items of a copied list that name this object as their owner get the copy
					// instead.
					foreach (object item in value as IList ?? new object[0])
					{
						PropertyInfo owner = item?.GetType().GetProperty("OwnerObject");
						if (owner != null && owner.CanWrite && owner.GetValue(item) == this)
							owner.SetValue(item, copy);
					}
				}
				else
					continue;
				field.SetValue(copy, value);
			}
		}

		private static void Remap(Dictionary<DbObject, DbObject> map)
		{
			// Runs after the whole tree is copied, so every reference to a copied object is found
			// in the map.
			foreach (DbObject copy in map.Values.Distinct().ToList())
			{
				foreach (FieldInfo field in Fields(copy.GetType()))
				{
					object value = field.GetValue(copy);
					DbObjectCollection collection = value as DbObjectCollection;
					if (collection != null && !collection.OwnsItems)
						collection.Remap(map);
					else if (value is IDictionary && value.GetType().IsGenericType && typeof(DbObject).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
					{
						IDictionary dictionary = (IDictionary)value;
						// Keys are listed first, since the dictionary changes while they are
						// replaced.
						foreach (DbObject key in dictionary.Keys.Cast<DbObject>().Where(map.ContainsKey).ToList())
						{
							object item = dictionary[key];
							dictionary.Remove(key);
							dictionary[map[key]] = item;
						}
					}
					else if (value is DbObject && field.Name != "<OwnerObject>k__BackingField" && map.ContainsKey((DbObject)value))
						field.SetValue(copy, map[(DbObject)value]);
				}
			}
		}

		/// <summary>
		/// Copies the object under <paramref name="owner"/> (under its own owner when null); an object of the same
		/// kind given as <paramref name="owner"/> receives the copy instead.
		/// </summary>
		public IDbObject CloneTo(IDbObject owner)
		{
			// An owner of this object's own type receives the copy and is itself returned.
			if (owner != null && owner.GetType() == GetType())
			{
				CopyTo((DbObject)owner, true);
				return owner;
			}
			// Cloned into another owner (a copy of its own), its counterpart there receives the copy, so that the owner's constraints, indexes and statistics hold the copy.
			if (owner != null && owner != OwnerObject)
				foreach (DbObjectCollection collection in Fields(owner.GetType()).Select(field => field.GetValue(owner)).OfType<DbObjectCollection>().Where(items => items.OwnsItems && items.ItemType.IsInstanceOfType(this) && items.IndexOf(Name) >= 0))
				{
					IDbObject counterpart = CloneTo(collection[Name]);
					// Its references to parts of its own owner (a key's columns) take the new owner's parts of the same kind and name.
					Func<DbObject, string> kindAndName = part => part.ObjectType + "." + part.Name;
					ILookup<string, DbObject> parts = ((DbObject)owner).OwnedObjects().ToLookup(kindAndName);
					// A reference to "Column.Id" of the old owner turns to the new owner's
					// "Column.Id".
					Remap(OwnerObject.OwnedObjects().Where(part => parts.Contains(kindAndName(part))).ToDictionary(part => part, part => parts[kindAndName(part)].First()));
					return counterpart;
				}
			Dictionary<DbObject, DbObject> map = new Dictionary<DbObject, DbObject>();
			DbObject copy = (DbObject)MemberwiseClone();
			CopyInto(copy, map);
			// The copy stays under the original's owner unless another owner is given.
			copy.OwnerObject = (DbObject)owner ?? OwnerObject;
			Remap(map);
			return copy;
		}

		/// <summary>
		/// Makes <paramref name="target"/> a copy of this object (keeping its owner).
		/// </summary>
		public virtual void CopyTo(DbObject target, bool deep = true)
		{
			Dictionary<DbObject, DbObject> map = new Dictionary<DbObject, DbObject>();
			// target is filled in place; its owner field is not copied, so it keeps its owner.
			CopyInto(target, map);
			Remap(map);
		}

		public void PartialCopyTo(IDbObject target, string[] groups)
		{
			CopyTo((DbObject)target, true);
		}

		/// <summary>
		/// A new (not yet created) copy of the object named <paramref name="newName"/> in <paramref name="database"/>.
		/// </summary>
		IDbObject IDbObject.Duplicate(string database, string newName) => Duplicate(database, newName);

		public virtual DbObject Duplicate(string database, string newName)
		{
			DbObject copy = (DbObject)CloneTo(null);
			copy.Name = newName;
			if (!string.IsNullOrEmpty(database))
				copy.Owner = database;
			// The server's names compare without case, so the object's name is found in whatever case they write it: in an item's name
			// wherever it stands, in a trigger's text as a whole name only (a column named after the object keeps its name).
			Func<string, string, string, string> replaceName = (text, from, to) => text == null ? null : Regex.Replace(text, @"(?<![\w@#$])" + Regex.Escape(from) + @"(?![\w@#$])", to.Replace("$", "$$"), RegexOptions.IgnoreCase);
			foreach (DbObject item in copy.OwnedObjects())
			{
				// Keys, indexes and triggers are named in the schema: the copy's take its name where they have the object's, a trigger's
				// text too (it names the trigger and its table). A constraint or trigger named otherwise (and a key's index, of the key's
				// name) would clash with the object's: it takes the copy's name after its own, and a trigger's text its new name.
				string name = item.Name;
				bool ownName = name != null && name.IndexOf(Name, StringComparison.OrdinalIgnoreCase) < 0 && (item is IDbConstraint || item is DbTrigger || item is DbIndex && OwnedObjects().Any(key => key is IDbConstraint && key.Name == name));
				if (item != copy && (item is DbConstraint || item is DbIndex || item is DbTrigger) && item.Name != null)
					item.Name = ownName ? name + "_" + newName : Regex.Replace(name, Regex.Escape(Name), newName.Replace("$", "$$"), RegexOptions.IgnoreCase);
				if (item is DbTrigger)
					((DbTrigger)item).Sql = replaceName(replaceName(((DbTrigger)item).Sql, Name, newName), name, item.Name);
				// Every copied item is new: not on the server, with no id.
				item.IsNotCreated = true;
				item.ObjectId = null;
				item.ObjectState = DbObjectState.Independent;
			}
			return copy;
		}

		/// <summary>
		/// This object and every owned descendant.
		/// </summary>
		public IEnumerable<DbObject> OwnedObjects()
		{
			// This object first, then the owned descendants depth first; each collection is listed
			// before its items are walked.
			yield return this;
			foreach (DbObjectCollection collection in Fields(GetType()).Select(field => field.GetValue(this)).OfType<DbObjectCollection>().Where(objectCollection => objectCollection.OwnsItems))
				foreach (DbObject child in collection.Cast<DbObject>().ToList())
					foreach (DbObject item in child.OwnedObjects())
						yield return item;
		}

		#endregion

		#region Scripts

		/// <summary>
		/// The CREATE script of the object.
		/// </summary>
		public virtual string GetDdlText(object options = null)
		{
			IDbObjectScripter scripter = ConnectionSupport as IDbObjectScripter;
			// Empty text where the connection writes no scripts.
			return scripter != null ? scripter.GetCreateScript(this) : string.Empty;
		}

		public virtual string GetAlterText(IDbObject target, object options = null)
		{
			IDbObjectScripter scripter = ConnectionSupport as IDbObjectScripter;
			// Without a target or a scripter, the CREATE script is returned.
			if (target == null || scripter == null)
				return GetDdlText(options);
			return scripter.GetAlterScript(this, (DbObject)target);
		}

		#endregion

		/// <summary>
		/// Reads a column of the current row; <paramref name="defaultValue"/> when it is missing or NULL.
		/// </summary>
		public static T SafeGetValue<T>(IDataRecord reader, string column, T defaultValue)
		{
			int ordinal;
			try
			{
				// GetOrdinal throws IndexOutOfRangeException for a column the reader does not
				// have.
				ordinal = reader.GetOrdinal(column);
			}
			catch (IndexOutOfRangeException)
			{
				return defaultValue;
			}
			if (reader.IsDBNull(ordinal))
				return defaultValue;
			object value = reader.GetValue(ordinal);
			Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			// A value of another type is converted with the invariant culture, e.g. a smallint 5
			// read as int; a Nullable T converts to its underlying type.
			return value is T ? (T)value : (T)Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
