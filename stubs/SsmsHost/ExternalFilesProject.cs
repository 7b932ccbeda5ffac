// Part of the SSMS stand-in program (SQL Server Management Studio is not available here): the project of the files
// opened outside a solution (VS's Miscellaneous Files), which the add-in gets from VsExternalFilesManager.
using System;
using System.IO;
using Microsoft.VisualStudio.Shell.Interop;

namespace SsmsHost
{
	/// <summary>
	/// IVsProject of the external files: a file linked to it opens in a query window, its moniker the file's name.
	/// </summary>
	public class ExternalFilesProject
	{
		private readonly MainForm mainForm;

		public ExternalFilesProject(MainForm mainForm)
		{
			this.mainForm = mainForm;
		}

		public int GenerateUniqueItemName(uint itemIdLocation, string extension, string suggestedRoot, out string itemName)
		{
			itemName = suggestedRoot + extension;
			return 0;
		}

		public int AddItem(uint itemIdLocation, VSADDITEMOPERATION operation, string itemName, uint fileCount, string[] files, IntPtr dialogOwner, VSADDRESULT[] result)
		{
			foreach (string file in files)
				mainForm.AddFrame(new WindowFrame(mainForm, Guid.Empty, itemName, new QueryDocument(file) { Text = File.ReadAllText(file) }, file)).Show();
			result[0] = VSADDRESULT.ADDRESULT_Success;
			return 0;
		}
	}
}
