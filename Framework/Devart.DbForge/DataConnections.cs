using System;
using System.Collections.Generic;
using System.Data;
using Devart.DbForge.Data;
using Devart.DbForge.DbObjects;

namespace Devart.DbForge
{
	/// <summary>
	/// Access to a database server through a provider: connections, scripts and the objects read from its catalog.
	/// </summary>
	public interface IDataConnectionSupport
	{
		Guid Provider { get; }

		string ConnectionString { get; }

		/// <summary>
		/// The current database of the connection.
		/// </summary>
		string Database { get; }

		SchemaType SchemaType { get; }

		bool IsOpen { get; }

		ServerInformation ServerInformation { get; }

		IDataConnection DataConnection { get; }

		IDbObjectManager DbObjectManager { get; }

		/// <summary>
		/// Raised when <see cref="DbObjectManager"/> is replaced and the objects read before are to be forgotten.
		/// </summary>
		event EventHandler DbObjectManagerInvalidated;

		INodeFactory DbObjectNodeFactory { get; }

		/// <summary>
		/// The tree that shows the connection's objects.
		/// </summary>
		Devart.Shell.IHierarchy Hierarchy { get; }

		void Open();

		/// <summary>
		/// Takes the connection for exclusive use (opened); give it back with <see cref="UnlockIDbConnection"/>.
		/// </summary>
		IDbConnection LockIDbConnection(object owner = null);

		void UnlockIDbConnection(IDbConnection connection, bool close = false);

		int ExecuteNonQuery(string sql);

		IDbScript CreateScript(string text);

		string[] GetDatabaseNames(bool refresh);

		DbDatabase FindDatabase(string name, string[] groups);

		/// <summary>
		/// Creates and reads the object named <paramref name="fullName"/> of one of <paramref name="types"/>; null when the
		/// server has no such object or the type is unknown.
		/// </summary>
		IDbObject CreateObjectByType(string fullName, bool useCache, bool describe, bool describeChildren, string ownerType, ICollection<string> types);

		IDbObject CreateObjectByType(string fullName, bool useCache, bool describe, bool describeChildren, string ownerType, params string[] types);

		IDbDataTable CreateDataTable();
	}

	/// <summary>
	/// The ADO.NET connection a connection support lends out (see <see cref="IDataConnectionSupport.LockIDbConnection"/>).
	/// </summary>
	public interface IDbConnectionExtension : IDbConnection
	{
	}

	/// <summary>
	/// Makes the tree nodes that show a connection's objects.
	/// </summary>
	public interface INodeFactory
	{
		Devart.Shell.INode CreateNode(IDbObject dbObject);

		/// <summary>
		/// The index of the image of an object kind in the shell's image list; -1 for a kind without an image.
		/// </summary>
		int GetNodeImageIndex(string objectType);
	}

	/// <summary>
	/// Creates model objects of a provider by kind.
	/// </summary>
	public interface IDbObjectFactory
	{
		IDbObject CreateObject(string objectType, string name, IDbObject owner);
	}

	/// <summary>
	/// A connection of the database explorer.
	/// </summary>
	public interface IDataConnection
	{
		string Name { get; }

		IDataConnectionSupport ConnectionSupport { get; }
	}

	/// <summary>
	/// The program's connections.
	/// </summary>
	public interface IDataConnectionService : IEnumerable<IDataConnection>
	{
		IDataConnection FindConnection(Guid providerId, string connectionString, string database);
	}

}
