using System;
using System.Data.Common;
using Devart.DbForge;
using Devart.DbForge.Integration.Interfaces;
using Devart.DbForge.SqlServer;

namespace NodeConnections
{
	/// <summary>
	/// The connection of an Object Explorer node: its server, with the node's database as the current one.
	/// </summary>
	public class NodeDataConnection : IDataConnection
	{
		public NodeDataConnection(IDbExplorerNode node)
		{
			// A null connection string gives an empty builder, so only Initial Catalog is set, and
			// only when there is a database.
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = ((IDbExplorerNodeConnectionProperties)node).ConnectionString ?? string.Empty };
			if (!string.IsNullOrEmpty(node.DatabaseName))
				builder["Initial Catalog"] = node.DatabaseName;
			// For example, server S with database D is named S.D, and with no database it is just
			// S.
			Name = string.IsNullOrEmpty(node.DatabaseName) ? node.ServerName : node.ServerName + "." + node.DatabaseName;
			ConnectionSupport = new SqlConnectionSupport(builder.ConnectionString, Name);
		}

		public string Name { get; }

		public IDataConnectionSupport ConnectionSupport { get; }
	}
}
