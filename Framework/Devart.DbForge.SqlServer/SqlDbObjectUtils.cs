using System;
using System.Linq;
using Devart.DbForge.DbObjects;

namespace Devart.DbForge.SqlServer
{
	/// <summary>
	/// Object kinds of SQL Server objects.
	/// </summary>
	public static class SqlDbObjectUtils
	{
		private static readonly string[] schemaObjectTypes = { "Table", "View", "Procedure", "StoredProcedure", "Function", "ScalarFunction", "TableValuedFunction", "AggregateFunction", "Trigger", "DmlTrigger", "Synonym", "Sequence", "UserDataType", "XmlSchemaCollection", "Default", "Rule" };

		public static DbObjectType Convert(IDbObject dbObject)
		{
			return DbObjectType.FromString(dbObject.ObjectType);
		}

		/// <summary>
		/// True for kinds named within a schema.
		/// </summary>
		public static bool IsSchemaObject(string objectType)
		{
			return schemaObjectTypes.Contains(objectType, StringComparer.OrdinalIgnoreCase);
		}
	}

	/// <summary>
	/// Describes single objects for the editors: reads them again from the server when forced or not yet read.
	/// </summary>
	public class SqlDbObjectDescriber : IDbObjectDescriber
	{
		public Devart.Shell.IOptionGroup Options { get; set; }

		public bool ForceRefresh { get; set; }

		public void DescribeSingleObject(IDbObject dbObject)
		{
			dbObject.Describe(ForceRefresh, Options);
		}
	}
}
