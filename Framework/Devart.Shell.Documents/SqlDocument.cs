using System;
using System.Text;
using Devart.Shell.Common.Document;
using Devart.Shell.Controls;
using Devart.Shell.Interfaces;

namespace Devart.Shell.Documents
{
	/// <summary>
	/// A document of SQL text that no object or file has (a generated script): its Code view is a text editor, and an error
	/// of the text is navigated to there.
	/// </summary>
	public class SqlDocument : Document, ISqlDocument
	{
		private readonly string moniker;

		public SqlDocument(string moniker, string view, IHierarchy hierarchy, INode item)
			: base(null, hierarchy, item, view)
		{
			this.moniker = moniker;
			// "sql:NAME.VIEW" (DocumentUtils.GenerateSqlMoniker) is named NAME.
			Name = moniker.Substring(SqlDocumentFactory.MonikerPrefix.Length);
			if (!string.IsNullOrEmpty(view) && Name.EndsWith("." + view, StringComparison.OrdinalIgnoreCase))
				Name = Name.Substring(0, Name.Length - view.Length - 1);
			RegisterView(new DocumentView("Code", GlossaryRes.Sql, "TextEditor", string.Empty, 1600)
			{
				Control = ServiceManager.TextEditors?.CreateEditor(TextEditorType.Sql) ?? new TextEditorControl()
			});
		}

		public override string Moniker => moniker;
	}

	/// <summary>
	/// Creates the SQL documents of "sql:" monikers.
	/// </summary>
	[DocumentFactory("8BC818CA-8724-41B2-80D7-9D71C3DCFE7A")]
	public class SqlDocumentFactory : IDocumentFactory
	{
		public const string MonikerPrefix = "sql:";

		public IPropertyProvider CreateDocData()
		{
			return new BaseDocData();
		}

		public IDocument CreateDocument(string moniker, ref string view, bool createNew, Encoding encoding, IHierarchy hierarchy, INode item, IPropertyProvider docData)
		{
			return moniker != null && moniker.StartsWith(MonikerPrefix, StringComparison.OrdinalIgnoreCase) ? new SqlDocument(moniker, view, hierarchy, item) : null;
		}

		public Type GetDocumentType(string moniker)
		{
			return typeof(SqlDocument);
		}

		public bool IsDocumentViewSupported(string moniker, string view)
		{
			return string.Equals(view, "Code", StringComparison.OrdinalIgnoreCase);
		}
	}
}
