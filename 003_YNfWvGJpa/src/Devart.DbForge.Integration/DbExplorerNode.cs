/*
 * Holds the connection and identity details of one database explorer node as plain read/write
 * properties: connection string, server, instance, database, user, password and object name, plus
 * a database-node flag. Clone builds a new node from the seven string properties.
 */
using Devart.DbForge.Integration.Interfaces;
using System;

namespace Devart.DbForge.Integration
{
  public class DbExplorerNode : IDbExplorerNode, IDbExplorerNodeConnectionProperties, ICloneable
  {
    string connectionString;
    string instanceName;
    string databaseName;
    string serverName;
    string user;
    string password;
    string objectName;
    /// <summary>
    /// Starts false, so a node counts as a database node only after IsDatabaseNode is set.
    /// </summary>
    bool isDatabaseNode = false;

    public DbExplorerNode()
    { }


    public string ConnectionString
    {
      get { return connectionString; }
      set { connectionString = value; }
    }

    public string InstanceName
    {
      get { return instanceName; }
      set { instanceName = value; }
    }
    public string ServerName
    {
      get { return serverName; }
      set { serverName = value; }
    }

    public string User
    {
      get { return user; }
      set { user = value; }
    }

    public string Password
    {
      get { return password; }
      set { password = value; }
    }

    public string DatabaseName
    {
      get { return databaseName; }
      set { databaseName = value; }
    }

    public string ObjectName
    {
      get { return objectName; }
      set { objectName = value; }
    }
    public bool IsDatabaseNode
    {
      get { return isDatabaseNode; }
      set { isDatabaseNode = value; }
    }

    #region ICloneable Members

    /// <summary>
    /// The copy gets the same string references as this node, which is enough because strings are
    /// immutable. IsDatabaseNode is not set in the initializer.
    /// </summary>
    public object Clone()
    {
      return new DbExplorerNode { ConnectionString = this.ConnectionString,
        InstanceName = this.InstanceName,
        DatabaseName = this.DatabaseName,
        ServerName = this.ServerName,
        User = this.User,
        Password = this.Password,
        ObjectName = this.ObjectName
      };
    }

    #endregion
  }
}
