using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using Devart.DbForge.Data;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;
using Devart.Shell.Common.Hierarchy;

namespace Devart.DbForge.SqlServer
{
	/// <summary>
	/// Joins the SQL Server model to the program: the name converter in the provider's container and the connection service.
	/// </summary>
	[IocRegistration]
	public class SqlServerProvider : IIocModuleRegistration
	{
		/// <summary>
		/// The ADO.NET provider the program opens connections with: the "SqlProvider" setting, System.Data.SqlClient when unset.
		/// </summary>
		public static string ProviderInvariantName => ConfigurationManager.AppSettings["SqlProvider"] ?? "System.Data.SqlClient";

		public static void Register()
		{
			lock (typeof(SqlServerProvider))
			{
				IIocContainer container = ServiceManager.GetContainer(Constants.SqlProviderId);
				if (container.IsRegistered<ISchemaObjectNameConverter>())
					return;
				IIocContainerBuilder builder = (IIocContainerBuilder)container;
				builder.RegisterInstance<ISchemaObjectNameConverter>(SchemaObjectNameConverter.Default);
				builder.Register<SqlDatabaseMetadataProvider, IDatabaseMetadataProvider>();
				builder.Register<SqlDbObjectDescriber, IDbObjectDescriber>();
				builder.Register<SqlDbObjectFactory, IDbObjectFactory>();
				Devart.DbForge.Compare.SqlComparisonService.Register(builder);
				Devart.DbForge.DbObjectModels.SqlServer.SqlScriptMapper.Register(builder);
				builder.Register<Devart.DbForge.DbObjects.ObjectRefactor.DbObjectRefactor, IDbObjectRefactor>();
				builder.Register<Devart.DbForge.StandIns.SqlCompleteStandIn, ISqlCompleteWindowMultiHostHelper>();
				// The editors' provider-neutral helpers, unless the SQL Server editors' module has registered its own; in the root
				// container, where that module registers (also when it does so later), and which the provider's container falls back to.
				IIocContainerBuilder root = (IIocContainerBuilder)ServiceManager.Container;
				if (!container.IsRegistered<IDbObjectEditHelper>())
					root.Register<Devart.DbForge.DbObjects.DbObjectEditHelper, IDbObjectEditHelper>();
				if (!container.IsRegistered<Devart.DbForge.DbObjects.IDbObjectViewModelHelper>())
					root.Register<Devart.DbForge.DbObjects.DbObjectViewModelHelper, Devart.DbForge.DbObjects.IDbObjectViewModelHelper>();
				if (ServiceManager.TryGetService<Devart.DbForge.DbEditors.IQueryBuilderService>() == null)
					ServiceManager.AddService<Devart.DbForge.DbEditors.IQueryBuilderService>(new Devart.DbForge.StandIns.TextQueryBuilderService());
				if (ServiceManager.TryGetService<IDataConnectionService>() == null)
					ServiceManager.AddService<IDataConnectionService>(new DataConnectionService((provider, connectionString) => provider == Constants.SqlProviderId ? new SqlConnectionSupport(connectionString) : null));
			}
		}

		public void Register(IIocContainerBuilder builder)
		{
			Register();
		}
	}

	/// <summary>
	/// The connection lent to callers: the ADO.NET connection, which they may not dispose.
	/// </summary>
	internal class LentConnection : IDbConnectionExtension
	{
		private readonly IDbConnection connection;

		public LentConnection(IDbConnection connection)
		{
			this.connection = connection;
		}

		public string ConnectionString
		{
			get { return connection.ConnectionString; }
			set { connection.ConnectionString = value; }
		}

		public int ConnectionTimeout => connection.ConnectionTimeout;

		public string Database => connection.Database;

		public ConnectionState State => connection.State;

		public IDbTransaction BeginTransaction() => connection.BeginTransaction();

		public IDbTransaction BeginTransaction(IsolationLevel level) => connection.BeginTransaction(level);

		public void ChangeDatabase(string databaseName) => connection.ChangeDatabase(databaseName);

		public void Close() => connection.Close();

		public IDbCommand CreateCommand() => connection.CreateCommand();

		public void Open() => connection.Open();

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Nodes of SQL Server objects, with the images the shell's image list has for their kinds.
	/// </summary>
	public class SqlNodeFactory : INodeFactory
	{
		private class Node : INode
		{
			public int IconIndex { get; set; }
		}

		private static readonly Dictionary<string, int> images = new Dictionary<string, int>
		{
			{ "Index", Devart.DbForge.UI.DesignImages.unique_index_16X16_gif }, { "HashIndex", Devart.DbForge.UI.DesignImages.hash_index }, { "XmlIndex", Devart.DbForge.UI.DesignImages.xml_index },
			{ "SpatialIndex", Devart.DbForge.UI.DesignImages.spatial_index }, { "ColumnstoreIndex", Devart.DbForge.UI.DesignImages.columnstore_index }
		};

		public INode CreateNode(IDbObject dbObject)
		{
			return new Node { IconIndex = GetNodeImageIndex(dbObject.ObjectType) };
		}

		public int GetNodeImageIndex(string objectType)
		{
			int id;
			IImageService service = ServiceManager.TryGetService<IImageService>();
			return service != null && images.TryGetValue(objectType ?? string.Empty, out id) ? service.GetImageIndex(id) : -1;
		}
	}

	/// <summary>
	/// Creates SQL Server model objects by kind (see <see cref="SqlConnectionSupport.GetObjectClass"/>).
	/// </summary>
	public class SqlDbObjectFactory : IDbObjectFactory
	{
		public IDbObject CreateObject(string objectType, string name, IDbObject owner)
		{
			Type objectClass = SqlConnectionSupport.GetObjectClass(objectType);
			return objectClass == null ? null : (IDbObject)Activator.CreateInstance(objectClass, ServiceManager.GetContainer(Constants.SqlProviderId), name, (DbObject)owner);
		}
	}

	/// <summary>
	/// A connection to a SQL Server: one ADO.NET connection taken in turn, the server's information, the objects read
	/// from its catalog.
	/// </summary>
	public class SqlConnectionSupport : HierarchyBase, IDataConnectionSupport, IDataConnection, IDbObjectLoader, IDbObjectScripter
	{
		private readonly object sync = new object();
		private readonly string initialDatabase;
		private DbConnection connection;
		private LentConnection lent;
		private int lockDepth;
		private string lockedDatabase;
		private ServerInformation serverInformation;
		private string[] databaseNames;

		public SqlConnectionSupport(string connectionString, string name = null)
		{
			SqlServerProvider.Register();
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
			object value;
			initialDatabase = builder.TryGetValue("Initial Catalog", out value) || builder.TryGetValue("Database", out value) ? Convert.ToString(value) : null;
			string server = builder.TryGetValue("Data Source", out value) || builder.TryGetValue("Server", out value) ? Convert.ToString(value) : "(local)";
			ConnectionString = connectionString;
			Name = name ?? (string.IsNullOrEmpty(initialDatabase) ? server : server + "." + initialDatabase);
			DbObjectManager = new DbObjectManager(SchemaObjectNameConverter.Default);
			Loader = new SqlMetadataLoader(this);
		}

		public string Name { get; }

		public Guid Provider => Constants.SqlProviderId;

		public string ConnectionString { get; }

		public string Database => connection != null && connection.State == ConnectionState.Open ? connection.Database : string.IsNullOrEmpty(initialDatabase) ? "master" : initialDatabase;

		public SchemaType SchemaType => SchemaType.Generic;

		public bool IsOpen => connection != null && connection.State == ConnectionState.Open;

		public IDataConnectionSupport ConnectionSupport => this;

		public IDataConnection DataConnection => this;

		public IDbObjectManager DbObjectManager { get; }

		public event EventHandler DbObjectManagerInvalidated;

		public INodeFactory DbObjectNodeFactory { get; } = new SqlNodeFactory();

		public IHierarchy Hierarchy => this;


		public IIocContainer Container => ServiceManager.GetContainer(Constants.SqlProviderId);

		internal SqlMetadataLoader Loader { get; }

		public ServerInformation ServerInformation
		{
			get
			{
				if (serverInformation == null)
				{
					Open();
					serverInformation = new ServerInformation(this, connection.ServerVersion);
				}
				return serverInformation;
			}
		}

		public void Open()
		{
			lock (sync)
			{
				if (connection == null)
				{
					connection = DbProviderFactories.GetFactory(SqlServerProvider.ProviderInvariantName).CreateConnection();
					connection.ConnectionString = ConnectionString;
				}
				if (connection.State != ConnectionState.Open)
					connection.Open();
			}
		}

		public IDbConnection LockIDbConnection(object owner = null)
		{
			Monitor.Enter(sync);
			try
			{
				Open();
				if (lockDepth++ == 0)
					lockedDatabase = connection.Database;
				return lent ?? (lent = new LentConnection(connection));
			}
			catch
			{
				Monitor.Exit(sync);
				throw;
			}
		}

		/// <summary>
		/// Gives the connection back, in the database it was taken in.
		/// </summary>
		public void UnlockIDbConnection(IDbConnection lockedConnection, bool close = false)
		{
			try
			{
				if (--lockDepth == 0 && connection.State == ConnectionState.Open)
				{
					if (!string.IsNullOrEmpty(lockedDatabase) && !string.Equals(connection.Database, lockedDatabase, StringComparison.OrdinalIgnoreCase))
						connection.ChangeDatabase(lockedDatabase);
					if (close)
						connection.Close();
				}
			}
			finally
			{
				Monitor.Exit(sync);
			}
		}

		public int ExecuteNonQuery(string sql)
		{
			IDbConnection locked = LockIDbConnection();
			try
			{
				using (IDbCommand command = locked.CreateCommand())
				{
					command.CommandText = sql;
					return command.ExecuteNonQuery();
				}
			}
			finally
			{
				UnlockIDbConnection(locked);
			}
		}

		public IDbScript CreateScript(string text) => new DbScript(text);

		public IDbDataTable CreateDataTable() => new DbDataTable();

		public string[] GetDatabaseNames(bool refresh)
		{
			if (databaseNames == null || refresh)
			{
				List<string> names = new List<string>();
				QueryHelper.ExecuteReader(this, "SELECT name FROM sys.databases ORDER BY name", reader =>
				{
					while (reader.Read())
						names.Add(reader.GetString(0));
				});
				databaseNames = names.ToArray();
			}
			return databaseNames;
		}

		public DbDatabase FindDatabase(string name, string[] groups)
		{
			return CreateObjectByType(name ?? Database, true, true, false, null, "Database") as DbDatabase;
		}

		/// <summary>
		/// The model class of an object kind as callers name it; null for a kind the model does not know.
		/// </summary>
		public static Type GetObjectClass(string type)
		{
			switch (type)
			{
				case "Database": return typeof(SqlDatabase);
				case "Table": return typeof(SqlTable);
				case "View": return typeof(SqlView);
				case "Trigger":
				case "DmlTrigger": return typeof(SqlDmlTrigger);
				case "Procedure":
				case "StoredProcedure": return typeof(SqlProcedure);
				case "Synonym": return typeof(SqlSynonym);
				case "Sequence": return typeof(SqlSequence);
				case "DdlTrigger": return typeof(SqlDdlTrigger);
				case "Function":
				case "ScalarFunction":
				case "TableValuedFunction":
				case "AggregateFunction": return typeof(SqlFunction);
				case "Schema": return typeof(SqlSchema);
				case "PartitionScheme": return typeof(SqlPartitionScheme);
				case "PartitionFunction": return typeof(SqlPartitionFunction);
				default: return null;
			}
		}

		public IDbObject CreateObjectByType(string fullName, bool useCache, bool describe, bool describeChildren, string ownerType, params string[] types)
		{
			return CreateObjectByType(fullName, useCache, describe, describeChildren, ownerType, (ICollection<string>)types);
		}

		/// <summary>
		/// Finds the object named <paramref name="fullName"/> ([database].[schema].[name], shorter names in the current
		/// database and default schema) of the first of <paramref name="types"/> the server has; null when the server has
		/// no such object or no type is known. The object's own properties are read; its parts too when
		/// <paramref name="describe"/> or <paramref name="describeChildren"/>; an object read before is taken from the
		/// object manager when <paramref name="useCache"/>.
		/// </summary>
		public IDbObject CreateObjectByType(string fullName, bool useCache, bool describe, bool describeChildren, string ownerType, ICollection<string> types)
		{
			ISchemaObjectNameConverter converter = SchemaObjectNameConverter.Default;
			string[] parts = converter.Split(fullName ?? string.Empty);
			if (parts.Length == 0)
				return null;
			foreach (string type in types ?? new string[0])
			{
				Type objectClass = GetObjectClass(type);
				if (objectClass == null)
					continue;
				DbObject dbObject = (DbObject)Activator.CreateInstance(objectClass, Container, parts[parts.Length - 1], null);
				dbObject.ConnectionSupport = this;
				if (objectClass == typeof(SqlDatabase))
				{
					if (parts.Length > 1)
						continue;
				}
				else if (!dbObject.IsSchemaObject)
					dbObject.Owner = parts.Length > 1 ? parts[parts.Length - 2] : Database;
				else
				{
					dbObject.Owner = parts.Length > 2 ? parts[parts.Length - 3] : Database;
					dbObject.SchemaName = parts.Length > 1 ? parts[parts.Length - 2] : (string)ServerInformation.GetProperty("DefaultSchema");
				}
				if (useCache)
				{
					DbObject cached = DbObjectManager.GetObject(DbObjectManager.GetObjectId(objectClass, dbObject.FullName, null)) as DbObject;
					if (cached != null)
					{
						if (describe)
							cached.Describe(false);
						return cached;
					}
				}
				bool full = describe || describeChildren;
				if (!Loader.Load(dbObject, full ? null : new[] { SqlMetadataLoader.IdentityGroup }))
					continue;
				dbObject.IsNotCreated = false;
				dbObject.ObjectState = DbObjectState.Existing;
				if (full)
					dbObject.SetGroupDescribed("*", true);
				DbObjectManager.AddObject(dbObject, false);
				return dbObject;
			}
			return null;
		}

		bool IDbObjectLoader.Load(DbObject dbObject, ICollection<string> groups) => Loader.Load(dbObject, groups);

		void IDbObjectLoader.LoadChildren(DbObject owner, DbObjectCollection collection) => Loader.LoadChildren(owner, collection);

		string IDbObjectScripter.GetCreateScript(DbObject dbObject) => SqlScriptGenerator.GetCreateScript(dbObject);

		string IDbObjectScripter.GetAlterScript(DbObject dbObject, DbObject target) => SqlScriptGenerator.GetAlterScript(dbObject, target);

		/// <summary>
		/// Drops an object of a table (a trigger, key, index or statistics) on the server and forgets it.
		/// </summary>
		public override void DeleteObject(IDbObject dbObject, bool notify)
		{
			ExecuteNonQuery(SqlScriptGenerator.GetDropScript((DbObject)dbObject));
			// The table read before (which lists held by the editors show) no longer has it; a trigger read on its own names its table.
			DbTrigger trigger = dbObject as DbTrigger;
			IDbTable table = ((DbObject)dbObject).OwnerObject as IDbTable ?? (trigger == null ? null : DbObjectManager.GetObject(DbObjectManager.GetObjectId(typeof(SqlTable),
				SchemaObjectNameConverter.Default.Build(trigger.TableOwner, trigger.SchemaName, trigger.TableName), null)) as IDbTable);
			if (table != null)
				foreach (System.Collections.IList collection in new System.Collections.IList[] { table.Triggers, table.Indexes, table.Constraints, (table as SqlTable)?.Statistics })
					foreach (IDbObject same in (collection ?? new IDbObject[0]).Cast<IDbObject>().Where(o => o.GetType() == dbObject.GetType() && o.Name == dbObject.Name).ToList())
						collection.Remove(same);
			DbObjectManager.RemoveObject(dbObject);
		}
	}
}
