/*
 * Builds Urn strings for servers and databases, putting names inside single-quoted Name filters;
 * table Urns are not supported and throw.
 */
using System;
using System.Text;
using Devart.DbForge.Integration.Interfaces;

namespace UrnBuilders
{
  internal class UrnStringBuilder : IUrnStringBuilder
  {
    public string BuildDatabaseUrn(string serverName, string databaseName)
    {
      return String.Format("{0}/Database[@Name='{1}']", BuildServerUrn(serverName), PrepareToUrn(databaseName));
    }

    public string BuildServerUrn(string serverName)
    {
      return String.Format("Server[@Name='{0}']", PrepareToUrn(serverName));
    }

    public string BuildTableUrn(string serverName, string databaseName, string tableName)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Doubles each single quote, so O'Brien becomes O''Brien and the name cannot end the quoted
    /// filter early.
    /// </summary>
    private static string PrepareToUrn(string s)
    {
      StringBuilder sb = new StringBuilder();
      foreach (var ch in s)
      {
        sb.Append(ch);
        if ('\'' == ch)
          sb.Append(ch);
      }
      return sb.ToString();
    }
  }
}
