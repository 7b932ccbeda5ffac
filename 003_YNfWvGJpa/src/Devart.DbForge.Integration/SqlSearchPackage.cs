/*
 * Registers a package that contributes menus from the SqlSearchMenus.ctmenu resource, version 1.
 * It auto-loads when either of two UI contexts becomes active and shows a product entry built from
 * resource IDs. It has no code of its own; SqlVsPackage provides startup and shutdown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using PackageRegistrations;

using EnvDTE;
using EnvDTE80;
using Env = EnvDTE.AddIn;
using Interfaces = Devart.DbForge.Integration.Interfaces;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell.Common;

namespace Devart.DbForge.Integration
{
	[ProvideMenuResource("SqlSearchMenus.ctmenu", 1)]
	[ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
	[Guid("5FEC2E68-A10B-40D0-84EF-5E5D9D04F8EF")]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[ProvideAutoLoad("E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F")]
	[InstalledProductRegistration("#120", "#122", "2.2.53.0", IconResourceID = 125)]
	public sealed class SqlSearchPackage : SqlVsPackage
	{
		/// <summary>
		/// Empty constructor; the base logs entry, and the shell later calls Initialize.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SqlSearchPackage()
		{
		}
	}
}
