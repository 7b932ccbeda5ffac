using System;
using System.Collections.Generic;

namespace Devart.DbForge
{
	/// <summary>
	/// Access to a database server through a provider.
	/// </summary>
	public interface IDataConnectionSupport
	{
		Guid Provider { get; }

		string ConnectionString { get; }

		string Database { get; }
	}

	/// <summary>
	/// A connection of the database explorer.
	/// </summary>
	public interface IDataConnection
	{
		string Name { get; }

		IDataConnectionSupport ConnectionSupport { get; }
	}

	public interface IDataConnectionService : IEnumerable<IDataConnection>
	{
		IDataConnection FindConnection(Guid providerId, string connectionString, string database);
	}

	/// <summary>
	/// A database object.
	/// </summary>
	public interface IDbObject
	{
		string Name { get; set; }

		/// <summary>
		/// Gets the script that turns <paramref name="target"/> into this object (its CREATE script when there is none).
		/// </summary>
		string GetAlterText(IDbObject target, object options = null);
	}
}
