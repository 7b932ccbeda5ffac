// The SSMS stand-in program's entry point (SQL Server Management Studio is not available here).
using System;
using System.Windows.Forms;

namespace SsmsHost
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}
}
