using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// The objects of one kind that an object owns (its columns, indexes, …) or refers to (an index's columns).
	/// </summary>
	public class DbObjectCollection : CollectionBase, IDbObjectCollection
	{
		private ArrayList items => InnerList;

		public DbObjectCollection(DbObject owner, Type itemType, bool ownsItems = true)
		{
			Owner = owner;
			ItemType = itemType;
			OwnsItems = ownsItems;
		}

		public DbObject Owner { get; private set; }

		/// <summary>
		/// Name of the collection: its items' kind ("Column", "Index", …).
		/// </summary>
		public string Name => ItemType.Name.StartsWith("Sql", StringComparison.Ordinal) ? ItemType.Name.Substring(3) : ItemType.Name.StartsWith("Db", StringComparison.Ordinal) ? ItemType.Name.Substring(2) : ItemType.Name;

		public Type ItemType { get; }

		/// <summary>
		/// True when the items are the owner's children, false when they are references to objects owned elsewhere.
		/// </summary>
		public bool OwnsItems { get; }

		public bool Filled { get; set; }

		public bool CaseSensitive { get; set; }

		public DbObject this[int index]
		{
			get { return (DbObject)items[index]; }
			set { items[index] = Adopt(value); }
		}

		public DbObject this[string name] => IndexOf(name) < 0 ? null : (DbObject)items[IndexOf(name)];

		internal DbObjectCollection CreateEmpty(DbObject owner)
		{
			DbObjectCollection copy = (DbObjectCollection)Activator.CreateInstance(GetType(), owner, ItemType, OwnsItems);
			copy.Filled = Filled;
			copy.CaseSensitive = CaseSensitive;
			return copy;
		}

		internal void AddReference(DbObject item)
		{
			items.Add(item);
		}

		internal void Remap(Dictionary<DbObject, DbObject> map)
		{
			for (int i = 0; i < items.Count; i++)
				if (map.ContainsKey((DbObject)items[i]))
					items[i] = map[(DbObject)items[i]];
		}

		private DbObject Adopt(DbObject item)
		{
			if (OwnsItems && item != null && Owner != null)
				item.OwnerObject = Owner;
			return item;
		}

		public int Add(object value)
		{
			items.Add(Adopt((DbObject)value));
			return items.Count - 1;
		}

		public void AddRange(IEnumerable values)
		{
			foreach (object value in values)
				Add(value);
		}

		public void Insert(int index, object value)
		{
			items.Insert(index, Adopt((DbObject)value));
		}

		public void InsertChild(int index, IDbObject child)
		{
			Insert(Math.Max(0, Math.Min(index, items.Count)), child);
		}

		public void Move(int oldIndex, int newIndex)
		{
			object item = items[oldIndex];
			items.RemoveAt(oldIndex);
			items.Insert(newIndex, item);
		}

		/// <summary>
		/// Adds a new (not yet created) object at the end, as the owner's child.
		/// </summary>
		public IDbObject AddNew(IDbObject item)
		{
			Add(item);
			return item;
		}

		public void Remove(object value)
		{
			items.Remove((DbObject)value);
		}

		public bool Contains(object value)
		{
			return items.Contains(value);
		}

		public int IndexOf(object value)
		{
			return value is string ? IndexOf((string)value) : items.IndexOf(value);
		}

		public int IndexOf(string name)
		{
			StringComparison comparison = CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			for (int i = 0; i < items.Count; i++)
				if (string.Equals(((DbObject)items[i]).Name, name, comparison))
					return i;
			return -1;
		}

		/// <summary>
		/// Reads the owner's items of this kind from the server when not read yet (or when forced).
		/// </summary>
		public void CreateChildren(object filter, object context, bool force, SchemaType schemaType, object options)
		{
			if (Filled && !force || Owner == null)
				return;
			IDbObjectLoader loader = Owner.ConnectionSupport as IDbObjectLoader;
			if (loader != null && !Owner.IsNotCreated)
				loader.LoadChildren(Owner, this);
			Filled = true;
		}

		/// <summary>
		/// The first of <paramref name="prefix"/>, <paramref name="prefix"/>1, <paramref name="prefix"/>2, … that no
		/// item of <paramref name="collection"/> is named.
		/// </summary>
		public static string GetDefaultObjectName(IList collection, bool startWithIndex, string prefix)
		{
			Func<string, bool> taken = name => collection.Cast<IDbObject>().Any(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase));
			if (!startWithIndex && !taken(prefix))
				return prefix;
			for (int i = 1; ; i++)
			{
				string name = prefix + i.ToString(CultureInfo.InvariantCulture);
				if (!taken(name))
					return name;
			}
		}

		public static string GetDefaultObjectName(IList collection, string[] prefixes)
		{
			return GetDefaultObjectName(collection, true, prefixes.Length > 0 ? prefixes[0] : string.Empty);
		}

	}

	/// <summary>
	/// A collection whose items are read as <typeparamref name="T"/>.
	/// </summary>
	public class DbObjectCollection<T> : DbObjectCollection where T : class
	{
		public DbObjectCollection(DbObject owner, Type itemType, bool ownsItems = true) : base(owner, itemType, ownsItems)
		{
		}

		public new T this[int index] => (T)(object)base[index];

		public new T this[string name] => (T)(object)base[name];
	}

	/// <summary>
	/// Columns of a table or view, or the columns an index or a constraint refers to.
	/// </summary>
	public class DbColumnCollection : DbObjectCollection
	{
		public DbColumnCollection(DbObject owner, Type itemType, bool ownsItems = true) : base(owner, itemType, ownsItems)
		{
		}

		public new DbColumn this[int index]
		{
			get { return (DbColumn)base[index]; }
			set { base[index] = value; }
		}

		public new DbColumn this[string name] => (DbColumn)base[name];
	}
}
