/*
 * Reads connection details for an Object Explorer node by reflection over the Management Studio
 * objects behind it. GetContainedItem takes the navigable item out of a tree node.
 * BuildConnectionNode walks that item's node information up to the root and uses Urn types to
 * decide how much of a DbExplorerNode to fill: the connection string alone, then server details,
 * then the database, and for database nodes without integrated security also the login and
 * password. Every connection value is read from the node's Connection object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.Integration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace NodeInformationHelpers
{
  internal static class NodeInfoHelper
  {
    /// <summary>
    /// Only a node whose runtime type has exactly this full name is read for its containedItem
    /// field; any other TreeNode, a subclass included, gives null.
    /// </summary>
    public static INavigableItem GetContainedItem(TreeNode node)
    {
      try
      {
        return node.GetType().FullName == "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerHierarchyNode"
          ? ReflectionUtils.Get<INavigableItem>(node, "containedItem") : null;
      }
      catch
      {
        throw;
      }
    }

    public static DbExplorerNode BuildConnectionNode(INodeInformation node)
    {

      DbExplorerNode dbExplorerNode;
      try
      {
        var nodeList = new Stack<INodeInformation>();
        string lastUrn;
        string currentUrn = String.Empty;
        INodeInformation nodeInfo = node;

        // Walks from the node up to the root and pushes a node only when its Context differs from
        // the last one pushed, so neighbouring nodes that share a context count once and the
        // root-most distinct context ends up on top of the stack.
        while (null != nodeInfo)
        {
          lastUrn = nodeInfo.Context;

          if (lastUrn != currentUrn)
          {
            nodeList.Push(nodeInfo);
            currentUrn = lastUrn;
          }

          nodeInfo = nodeInfo.Parent;
        }

        string connectionString = GetConnectionString(node);

        // With fewer than two distinct contexts there is no server and database pair to read, so
        // only the connection string is set.
        if (nodeList.Count < 2)
          return new DbExplorerNode { ConnectionString = connectionString };
        INodeInformation server = nodeList.Pop();
        if (GetUrnType(server.Context) != "Server")
          return new DbExplorerNode { ConnectionString = connectionString };
        string instanceName = server.Name;
        string serverName = GetServerName(server);

        // The second distinct context from the root must be a Database; otherwise only the server
        // details are returned.
        INodeInformation database = nodeList.Pop();
        if (GetUrnType(database.Context) != "Database")
          return new DbExplorerNode { ConnectionString = connectionString, InstanceName = instanceName, ServerName = serverName, IsDatabaseNode = false};
        string databaseName = database.Name;
        // A node below the database level, or one whose parent also has the Database type, keeps
        // IsDatabaseNode false.
        if ((GetUrnType(node.Context) != "Database" || GetUrnType(node.Parent.Context) == "Database"))
          return new DbExplorerNode { ConnectionString = connectionString, InstanceName = instanceName, ServerName = serverName, DatabaseName = databaseName, IsDatabaseNode = false};

        // Under integrated security User and Password stay unset; credentials are read only for
        // other logins.
        if (GetUseWindows(node))
          return new DbExplorerNode { ConnectionString = connectionString, InstanceName = instanceName, ServerName = serverName, DatabaseName = databaseName, IsDatabaseNode = true};

        string login, password;
        GetUserNodeInfo(node, out login, out password);

        dbExplorerNode = new DbExplorerNode
        {
          ConnectionString = connectionString,
          InstanceName = instanceName,
          DatabaseName = databaseName,
          ServerName = serverName,
          User = login,
          Password = password,
          IsDatabaseNode = true,
        };
      }
      catch
      {
        throw;
      }
      return dbExplorerNode;
    }

    static string GetUrnType(string context)
    {
      try
      {
        // Creates an Sfc Urn from the context string through reflection and returns its Type, the
        // element name of its last segment; for Server[@Name='A']/Database[@Name='B'] that is
        // Database.
        return ReflectionUtils.Get<string>(ReflectionUtils.CreateInstance(AddinUtils.CreateType("Microsoft.SqlServer.Management.Sdk.Sfc", "Microsoft.SqlServer.Management.Sdk.Sfc.Urn"), context), "Type");
      }
      catch
      {
        throw;
      }
    }

    static string GetServerName(INodeInformation node)
    {
      try
      {
        return ReflectionUtils.Get<string>(ReflectionUtils.Get<object>(node, "Connection"), "ServerName");
      }
      catch
      {
        throw;
      }
    }

    static string GetConnectionString(INodeInformation node)
    {
      try
      {
        return ReflectionUtils.Get<string>(ReflectionUtils.Get<object>(node, "Connection"), "ConnectionString");
      }
      catch
      {
        throw;
      }
    }

    static bool GetUseWindows(INodeInformation node)
    {
      try
      {
        return ReflectionUtils.Get<bool>(ReflectionUtils.Get<object>(node, "Connection"), "UseIntegratedSecurity");
      }
      catch
      {
        throw;
      }
    }

    static void GetUserNodeInfo(INodeInformation node, out string login, out string password)
    {
      try
      {
        // Login and password come from the same Connection object that supplies the server name
        // and the connection string.
        object connection = ReflectionUtils.Get<object>(node, "Connection");
        login = ReflectionUtils.Get<string>(connection, "UserName");
        password = ReflectionUtils.Get<string>(connection, "Password");
      }
      catch
      {
        throw;
      }
    }
  }
}
