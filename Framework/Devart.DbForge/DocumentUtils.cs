using System.Collections.Generic;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;

namespace Devart.DbForge
{
	/// <summary>
	/// Monikers of object documents, and new SQL documents of the host.
	/// </summary>
	public static partial class DocumentUtils
	{
		/// <summary>
		/// The moniker of the document of <paramref name="dbObject"/>: "type:connection:[database].[schema].[name]".
		/// </summary>
		public static string GenerateObjectMoniker(IDbObject dbObject)
		{
			IDataConnectionSupport connectionSupport = dbObject.ConnectionSupport;
			string connection = connectionSupport?.DataConnection?.Name ?? (connectionSupport as IDataConnection)?.Name ?? string.Empty;
			return dbObject.ObjectType + ":" + connection + ":" + dbObject.FullName;
		}

		/// <summary>
		/// The moniker of a SQL document that no object has.
		/// </summary>
		public static string GenerateSqlMoniker(string name, string view)
		{
			return Devart.Shell.Documents.SqlDocumentFactory.MonikerPrefix + name + (string.IsNullOrEmpty(view) ? string.Empty : "." + view);
		}

		/// <summary>
		/// The object type, the object's name and the connection of an object moniker (":" inside quoted names kept); null for another moniker.
		/// </summary>
		public static string[] SplitMoniker(string moniker, string quoteBegin, string quoteEnd)
		{
			List<int> separators = new List<int>();
			bool quoted = false;
			for (int index = 0; index < (moniker ?? string.Empty).Length; index++)
			{
				string character = moniker.Substring(index, 1);
				if (quoted ? character == quoteEnd : character == quoteBegin)
					quoted = !quoted;
				else if (!quoted && character == ":")
					separators.Add(index);
			}
			if (separators.Count < 2 || separators[0] == 0)
				return null;
			int first = separators[0], last = separators[separators.Count - 1];
			return new[] { moniker.Substring(0, first), moniker.Substring(last + 1), moniker.Substring(first + 1, last - first - 1) };
		}

		/// <summary>
		/// Opens the object document of <paramref name="dbObject"/>: the open one (activated) unless <paramref name="createNew"/>, else a new one
		/// made by the document factory that takes its moniker; a new object is handed to its document, which is then shown.
		/// </summary>
		public static IDocument EditObject(IHierarchy hierarchy, IDbObject dbObject, bool createNew)
		{
			string moniker = GenerateObjectMoniker(dbObject);
			IDocument document = createNew ? null : ServiceManager.Documents.FindDocument(moniker);
			if (document != null)
			{
				document.Window?.Activate();
				return document;
			}
			document = ServiceManager.Documents.CreateDocument(moniker, null, System.Guid.Empty, dbObject.IsNotCreated, hierarchy, null, null);
			if (dbObject.IsNotCreated && document is IDbObjectDocument)
			{
				((IDbObjectDocument)document).DbObject = dbObject;
				ServiceManager.Windows.CreateDocumentWindow(document).Activate();
			}
			return document;
		}

		/// <summary>
		/// Opens a new SQL document of the host with <paramref name="text"/>, connected to the database of <paramref name="connectionSupport"/>.
		/// </summary>
		public static void OpenNewSqlDocument(string text, IDataConnectionSupport connectionSupport)
		{
			ServiceManager.GetService<IOpenDocumentProvider>().OpenSqlDocument(text, connectionSupport?.ConnectionString, connectionSupport?.Provider ?? Constants.SqlProviderId, connectionSupport?.Database);
		}
	}
}
