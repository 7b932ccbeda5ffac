using System;
using System.Data.Common;
using Devart.DbForge;
using Devart.DbForge.Integration.Interfaces;

namespace z2CKierEN8Nad0PNgt
{
	/// <summary>
	/// The connection of an Object Explorer node: its server, with the node's database as the current one.
	/// </summary>
	public class NodeDataConnection : IDataConnection, IDataConnectionSupport
	{
		public NodeDataConnection(IDbExplorerNode node)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = ((IDbExplorerNodeConnectionProperties)node).ConnectionString ?? string.Empty };
			if (!string.IsNullOrEmpty(node.DatabaseName))
				builder["Initial Catalog"] = node.DatabaseName;
			ConnectionString = builder.ConnectionString;
			Database = node.DatabaseName;
			Name = string.IsNullOrEmpty(node.DatabaseName) ? node.ServerName : node.ServerName + "." + node.DatabaseName;
		}

		public string Name { get; }

		public IDataConnectionSupport ConnectionSupport => this;

		public Guid Provider => Constants.SqlProviderId;

		public string ConnectionString { get; }

		public string Database { get; }
	}
}
