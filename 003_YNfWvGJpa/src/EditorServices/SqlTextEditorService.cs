/*
 * Chooses which language service Guid a text editor gets and builds editor panes bound to the
 * add-in's DTE. The SQL Server and PL/SQL editor types map to fixed Guids here; every other type
 * falls back to the base service.
 */
using System;
using System.Windows.Forms;
using Devart.DbForge.Integration;
using Devart.Shell;
using System.Runtime.CompilerServices;
using EditorHost;

namespace EditorServices
{
	internal class SqlTextEditorService : AddInTextEditorService
	{
		private readonly Guid sqlServerLanguageServiceGuid = new Guid("{43AF1158-FED5-432e-8E8F-23B6FD592857}");

		private readonly Guid sqlServer2014LanguageServiceGuid = new Guid("{C4D96929-A9B0-42CC-B3E0-ADAC0435D7F2}");

		private readonly Guid plSqlLanguageServiceGuid = new Guid("{F6819A78-A205-47B5-BE1C-675B3C7F0B8E}");

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SqlTextEditorService()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Guid GetEditorLanguageService(TextEditorType editorType)
		{
			// SQL Server editors get a separate Guid only under the SSMS2014 IDE type. For
			// example, SSMS2014 yields sqlServer2014LanguageServiceGuid, and any other IDE type
			// yields sqlServerLanguageServiceGuid.
			if (editorType == TextEditorType.TextEditorTypeSqlServer)
			{
				if (ServiceManager.Shell.IdeType != IdeType.SSMS2014)
				{
					return sqlServerLanguageServiceGuid;
				}
				return sqlServer2014LanguageServiceGuid;
			}
			if (editorType == TextEditorType.TextEditorTypePLSQL)
			{
				return plSqlLanguageServiceGuid;
			}
			return base.GetEditorLanguageService(editorType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override ICodeEditor CreateCodeEditor(Guid languageServiceGuid)
		{
			// The shell's InitParameters must be AddInInitParameters; otherwise the cast throws
			// InvalidCastException.
			return new EditorPane(((AddInInitParameters)ServiceManager.Shell.InitParameters).DTE, languageServiceGuid);
		}
	}
}
