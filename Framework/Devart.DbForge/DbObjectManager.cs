using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.DbForge
{
	/// <summary>
	/// The objects a connection has read, by identifier (kind and full name, compared as the server compares names),
	/// and the news of their changes.
	/// </summary>
	public class DbObjectManager : IDbObjectManager
	{
		private readonly Dictionary<string, IDbObject> objects = new Dictionary<string, IDbObject>(StringComparer.OrdinalIgnoreCase);
		private readonly ISchemaObjectNameConverter converter;

		public DbObjectManager(ISchemaObjectNameConverter converter)
		{
			this.converter = converter;
		}

		public event EventHandler<DbObjectEventArgs> ObjectAdded;

		public event EventHandler<DbObjectEventArgs> ObjectRemoved;

		public event EventHandler<DbObjectEventArgs> ObjectModified;

		public event EventHandler<DbObjectRenamedEventArgs> ObjectRenamed;

		/// <summary>
		/// The identifier of an object of <paramref name="type"/> named <paramref name="fullName"/>: "Kind:[part].[part]".
		/// </summary>
		public string GetObjectId(Type type, string fullName, Type ownerType)
		{
			Func<Type, string> kind = typeItem => typeItem.Name.StartsWith("Sql", StringComparison.Ordinal) ? typeItem.Name.Substring(3) : typeItem.Name;
			return (ownerType != null ? kind(ownerType) + "/" : string.Empty) + kind(type) + ":" + converter.Build(converter.Split(fullName ?? string.Empty));
		}

		private string GetObjectId(IDbObject dbObject)
		{
			return GetObjectId(dbObject.GetType(), dbObject.FullName, null);
		}

		/// <summary>
		/// The object with the identifier; null when no such object was read.
		/// </summary>
		public IDbObject GetObject(string objectId)
		{
			IDbObject dbObject;
			lock (objects)
				return objectId != null && objects.TryGetValue(objectId, out dbObject) ? dbObject : null;
		}

		public void AddObject(IDbObject dbObject, bool notify = true)
		{
			lock (objects)
				objects[GetObjectId(dbObject)] = dbObject;
			// A new trigger joins the triggers of its table read before (which lists held by the editors show).
			IDbTable table = (dbObject as DbObjects.DbTrigger)?.OwnerObject as IDbTable;
			if (notify && table != null && !table.Triggers.Contains(dbObject))
				table.Triggers.Add(dbObject);
			if (notify)
				ObjectAdded?.Invoke(this, new DbObjectEventArgs(dbObject));
		}

		public void RemoveObject(IDbObject dbObject)
		{
			lock (objects)
				foreach (string id in objects.Where(pair => pair.Value == dbObject).Select(pair => pair.Key).ToList())
					objects.Remove(id);
			ObjectRemoved?.Invoke(this, new DbObjectEventArgs(dbObject));
		}

		public void RenameObject(IDbObject dbObject, string newFullName, string oldFullName)
		{
			string oldId = GetObjectId(dbObject.GetType(), oldFullName, null);
			string newId = GetObjectId(dbObject.GetType(), newFullName, null);
			lock (objects)
			{
				objects.Remove(oldId);
				objects[newId] = dbObject;
			}
			// The text read of a view or routine still names it by its old name: it is read again.
			(dbObject as DbObjects.DbSourceObject)?.ResetDescribe();
			ObjectRenamed?.Invoke(this, new DbObjectRenamedEventArgs(dbObject, oldId, newId));
		}

		public void ModifyObject(IDbObject dbObject, bool notify = true)
		{
			if (notify)
				ObjectModified?.Invoke(this, new DbObjectEventArgs(dbObject));
		}
	}

	/// <summary>
	/// The connections the program has made, found again by provider, connection string and database.
	/// </summary>
	public class DataConnectionService : IDataConnectionService
	{
		private readonly List<IDataConnection> connections = new List<IDataConnection>();
		private readonly Func<Guid, string, IDataConnection> create;

		/// <summary>
		/// <paramref name="create"/> makes the connection of a provider to a connection string when none is found.
		/// </summary>
		public DataConnectionService(Func<Guid, string, IDataConnection> create)
		{
			this.create = create;
		}

		public IDataConnection FindConnection(Guid providerId, string connectionString, string database)
		{
			System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
			if (!string.IsNullOrEmpty(database))
				builder["Initial Catalog"] = database;
			string key = builder.ConnectionString;
			lock (connections)
			{
				IDataConnection connection = connections.FirstOrDefault(dataConnection => dataConnection.ConnectionSupport.Provider == providerId && string.Equals(dataConnection.ConnectionSupport.ConnectionString, key, StringComparison.OrdinalIgnoreCase));
				if (connection == null && create != null && (connection = create(providerId, key)) != null)
					connections.Add(connection);
				return connection;
			}
		}

		public IEnumerator<IDataConnection> GetEnumerator()
		{
			lock (connections)
				return connections.ToList().GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
