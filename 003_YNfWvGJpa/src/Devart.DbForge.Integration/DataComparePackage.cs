/*
 * Registers a Visual Studio package through attributes alone: its Guid, a product entry and icon
 * taken from resources, and one auto-load UI context. All startup and shutdown work comes from
 * SqlVsPackage.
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
	[InstalledProductRegistration("#180", "#182", "4.3.79.0", IconResourceID = 185)]
	[ProvideAutoLoad("E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F")]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[Guid("2886185F-CBCB-483F-B83B-7CA6BCDAEEC3")]
	public sealed class DataComparePackage : SqlVsPackage
	{
		/// <summary>
		/// Empty. The SqlVsPackage constructor logs entry, and the shell later calls Initialize to
		/// start the integration.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataComparePackage()
		{
		}
	}
}
