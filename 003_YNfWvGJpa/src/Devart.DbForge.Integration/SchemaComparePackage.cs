/*
 * Registers a package with the shell by Guid, with a resource-string product entry and icon and
 * one auto-load context. All of its logic is inherited from SqlVsPackage, which starts the
 * integration module once the shell initializes.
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
	[ProvideAutoLoad("E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F")]
	[Guid("3F52149C-3BC8-451F-A515-01BF6A812079")]
	[InstalledProductRegistration("#190", "#192", "4.4.60.0", IconResourceID = 195)]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	public sealed class SchemaComparePackage : SqlVsPackage
	{
		/// <summary>
		/// Empty; construction is logged by SqlVsPackage.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SchemaComparePackage()
		{
		}
	}
}
