/*
 * Checks the schema metadata service of the SQL Server provider against the server named
 * editors-tests. The static field fills that server once for the whole class, creating the Depot
 * database and its Stock schema.
 */
using System.Collections.Generic;
using Devart.DbForge;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using Xunit;

namespace DbForge.Tests
{
	/// <summary>
	/// Services of the SQL Server editors (part 002) against the stand-in server.
	/// </summary>
	public class SqlServerEditorsTests
	{
		/// <summary>
		/// Seed runs once, when the class is first used, so Depot and Stock exist before any test
		/// reads them; the connection itself opens on master.
		/// </summary>
		private static readonly SqlConnectionSupport Connection = Seed();

		private static SqlConnectionSupport Seed()
		{
			SqlServerStandIn.Server.Get("editors-tests").ExecuteScript("CREATE DATABASE Depot\nGO\nUSE Depot\nGO\nCREATE SCHEMA Stock AUTHORIZATION dbo\nGO");
			return new SqlConnectionSupport("Data Source=editors-tests;Initial Catalog=master;User ID=sa;Password=sa");
		}

		[Fact]
		public void DuplicateDialogListsTheUserSchemasOfTheChosenDatabase()
		{
			SqlServerProvider.Register();
			IDatabaseMetadataProvider database = ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<IDatabaseMetadataProvider>();
			database.ConnectionSupport = Connection;
			database.SchemaName = "Depot";
			// false asks for user schemas only, keyed by schema name with the owner as the value,
			// so Stock maps to dbo; passing true also returns system schemas such as sys.
			IDictionary<string, string> schemas = ((ISchemaMetadataProvider)database).GetSchemas(false);
			Assert.Equal("dbo", schemas["Stock"]);
			Assert.True(schemas.ContainsKey("dbo"));
			Assert.False(schemas.ContainsKey("sys"));
			Assert.True(((ISchemaMetadataProvider)database).GetSchemas(true).ContainsKey("sys"));
		}
	}
}
