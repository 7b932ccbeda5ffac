using System.Text.RegularExpressions;
using System.Windows.Forms;
using Devart.DbForge.DbObjects;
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
			IDataConnectionSupport connection;
			IDbObject dbObject = GetSelectedObject(objectType, out connection);
			return dbObject == null ? null : DocumentUtils.EditObject(connection.Hierarchy, dbObject, false);
		}

		/// <summary>
		/// Shows the provider's New Object dialog for the selected node's database; the dialog creates the object as its
		/// window goes.
		/// </summary>
		public static void NewObject()
		{
			IDataConnectionSupport connection;
			if (GetSelectedContext(out connection) == null)
				return;
			IDialog dialog = ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<IDialog>("NewSqlServerObjectForm", ServiceManager.GetContainer(Constants.SqlProviderId), connection);
			using ((System.IDisposable)dialog)
				dialog.ShowDialog();
		}

		/// <summary>
		/// Shows the Duplicate Object dialog for the selected node's object.
		/// </summary>
		public static IDbObject DuplicateSelectedObject(string objectType)
		{
			IDataConnectionSupport connection;
			IDbObject dbObject = GetSelectedObject(objectType, out connection);
			return dbObject == null ? null : ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<IDbObjectDuplicateForm>().Duplicate(dbObject);
		}

		/// <summary>
		/// Shows the Rename dialog, with the refactoring of the objects that use it, for the selected node's object.
		/// </summary>
		public static void RenameSelectedObject(string objectType)
		{
			IDataConnectionSupport connection;
			IDbObject dbObject = GetSelectedObject(objectType, out connection);
			if (dbObject != null)
				((DbObjectEditHelper)ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<IDbObjectEditHelper>()).RenameObjectWithRefactoring(dbObject);
		}

		/// <summary>
		/// Shows the editor dialog of the selected column or foreign key, or of a new column of the table whose Columns
		/// folder is selected; the dialog saves it to the server.
		/// </summary>
		public static DialogResult EditSelectedPart()
		{
			DbTable table;
			IDbObject part = GetSelectedPart(out table);
			EditorFormMode mode = EditorFormMode.Edit;
			if (part == null && table != null)
			{
				// The dialog's Create mode finds the new column in the table's columns.
				part = (IDbObject)table.CreateColumn();
				table.Columns.Add(part);
				mode = EditorFormMode.Create;
			}
			if (part == null)
				return DialogResult.None;
			IDbObjectEditorForm form = ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<IDbObjectEditorFactory>().CreateEditorForm(part is DbColumn ? "Column" : "ForeignKey", null);
			form.Initialize(mode | EditorFormMode.Script, part, table);
			return form.ShowDialog();
		}

		/// <summary>
		/// The object of type <paramref name="objectType"/> the selected node shows, read from the server; null when the
		/// node shows none. <paramref name="connection"/> is the connection to the node's database.
		/// </summary>
		public static IDbObject GetSelectedObject(string objectType, out IDataConnectionSupport connection)
		{
			string context = GetSelectedContext(out connection);
			return context == null ? null : FindObject(connection, urnPart.Match(context), objectType, false);
		}

		/// <summary>
		/// The column or foreign key the selected node shows, in its <paramref name="table"/> read from the server; null
		/// for a folder of the table, and with no table for a part the server no longer has.
		/// </summary>
		public static IDbObject GetSelectedPart(out DbTable table)
		{
			IDataConnectionSupport connection;
			string context = GetSelectedContext(out connection);
			Match part = context == null ? Match.Empty : urnPart.Match(context);
			table = part.Success ? FindObject(connection, urnPart.Match(context.Substring(0, part.Index - 1)), DbObjectType.Table, true) as DbTable : null;
			if (table == null)
				return null;
			// The dialogs read a table's parts when not read yet: read now, a copy of the table keeps its own.
			table.Columns.CreateChildren(null, null, false, table.SchemaType, null);
			table.Constraints.CreateChildren(null, null, false, table.SchemaType, null);
			string name = part.Groups[2].Value.Replace("''", "'");
			if (part.Groups[1].Value == "Folder")
				return null;
			IDbObject found = (IDbObject)table.Columns[name] ?? table.Constraints[name];
			if (found == null)
				table = null;
			return found;
		}

		/// <summary>
		/// The selected node's URN and the connection to its database; null when no node is selected.
		/// </summary>
		private static string GetSelectedContext(out IDataConnectionSupport connection)
		{
			IObjectExplorerService explorer = ServiceManager.GetService<IIntegratedServiceProvider>().GetService<IObjectExplorerService>();
			int count;
			INodeInformation[] nodes;
			explorer.GetSelectedNodes(out count, out nodes);
			connection = null;
			if (count == 0)
				return null;
			IDbExplorerNode node = ServiceManager.Container.Resolve<IExplorerService>().GetSelectedNode();
			connection = ServiceManager.GetService<IDataConnectionService>().FindConnection(Constants.SqlProviderId, ((IDbExplorerNodeConnectionProperties)node).ConnectionString, node.DatabaseName).ConnectionSupport;
			return nodes[0].Context;
		}

		private static IDbObject FindObject(IDataConnectionSupport connection, Match match, string objectType, bool describe)
		{
			if (!match.Success)
				return null;
			string name = match.Groups[2].Value.Replace("''", "'");
			if (match.Groups[3].Success)
				name = ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<ISchemaObjectNameConverter>().Build(match.Groups[3].Value.Replace("''", "'"), name);
			return connection.CreateObjectByType(name, true, describe, false, null, objectType);
		}
	}
}
