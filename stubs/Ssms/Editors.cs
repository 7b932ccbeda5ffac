// Stand-in for SSMS's query editor factory (SSMS is not available here): opens new query windows in the SSMS stand-in.
using System;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
	public enum ScriptType
	{
		Default,
		Xml,
		PlainText
	}

	public enum OpenFileModeEnum
	{
		OpenAsExistingFile,
		OpenAsNewFile
	}

	public static class ScriptFactory
	{
		public static OpenFileModeEnum OpenFileMode { get; set; }

		/// <summary>
		/// Opens a blank query window of the given type in the host; the host sets it.
		/// </summary>
		public static Action<ScriptType> NewScriptOpener { get; set; }

		public static void CreateNewBlankScript(ScriptType scriptType)
		{
			if (NewScriptOpener == null)
				throw new InvalidOperationException("No query editor is available.");
			NewScriptOpener(scriptType);
		}
	}
}
