/*
 * Registers a package class with no code of its own. The shell identifies it by the Guid, shows
 * its product entry from resources, and auto-loads it when either of the two listed UI contexts
 * becomes active. SqlVsPackage does the rest.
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
	[Guid("0C198767-5D02-4406-A1A2-7BEF2DD520AE")]
	[ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
	[ProvideAutoLoad("E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F")]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[InstalledProductRegistration("#160", "#162", "1.3.77.0", IconResourceID = 165)]
	public sealed class IndexManagerPackage : SqlVsPackage
	{
		/// <summary>
		/// Empty; SqlVsPackage logs construction and starts the module from Initialize.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IndexManagerPackage()
		{
		}
	}
}
