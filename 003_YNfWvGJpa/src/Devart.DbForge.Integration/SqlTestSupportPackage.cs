/*
 * Declares a package that brings the TestSupportMenus.ctmenu menu resource (version 1), a
 * resource-based product entry and icon, and two auto-load UI contexts. Everything it does at
 * runtime is inherited from SqlVsPackage.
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
	[ProvideMenuResource("TestSupportMenus.ctmenu", 1)]
	[ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[Guid("78C5B4FA-95C5-43C9-95DC-31C41F46672C")]
	[InstalledProductRegistration("#130", "#132", "1.3.55.0", IconResourceID = 135)]
	[ProvideAutoLoad("E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F")]
	public sealed class SqlTestSupportPackage : SqlVsPackage
	{
		/// <summary>
		/// Adds nothing; SqlVsPackage logs construction and starts the integration module.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SqlTestSupportPackage()
		{
		}
	}
}
