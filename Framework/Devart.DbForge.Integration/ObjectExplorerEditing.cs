using System.Text.RegularExpressions;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace Devart.DbForge.Integration
{
	/// <summary>
	/// Opens the object of the selected Object Explorer node in its editor document.
	/// </summary>
	public static class ObjectExplorerEditing
	{
		/// <summary>
		/// The last part of a node's URN: its type, name and schema.
		/// </summary>
		private static readonly Regex urnPart = new Regex(@"(\w+)\[@Name='((?:[^']|'')*)'(?: and @Schema='((?:[^']|'')*)')?\]$");

		public static IDocument EditSelectedObject(string objectType)
		{
			IObjectExplorerService explorer = ServiceManager.GetService<IIntegratedServiceProvider>().GetService<IObjectExplorerService>();
			int count;
			INodeInformation[] nodes;
			explorer.GetSelectedNodes(out count, out nodes);
			Match match = count == 0 ? Match.Empty : urnPart.Match(nodes[0].Context);
			if (!match.Success)
				return null;
			IDbExplorerNode node = ServiceManager.Container.Resolve<IExplorerService>().GetSelectedNode();
			IDataConnectionSupport connection = ServiceManager.GetService<IDataConnectionService>().FindConnection(Constants.SqlProviderId, ((IDbExplorerNodeConnectionProperties)node).ConnectionString, node.DatabaseName).ConnectionSupport;
			string name = match.Groups[2].Value.Replace("''", "'");
			if (match.Groups[3].Success)
				name = ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<ISchemaObjectNameConverter>().Build(match.Groups[3].Value.Replace("''", "'"), name);
			IDbObject dbObject = connection.CreateObjectByType(name, true, false, false, null, objectType);
			return dbObject == null ? null : DocumentUtils.EditObject(connection.Hierarchy, dbObject, false);
		}
	}
}
