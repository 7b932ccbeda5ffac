/*
 * Declares a package for the shell through attributes: the Guid, the resource string and icon IDs
 * for its product entry, and the UI context that triggers auto-load. Behaviour comes wholly from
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
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[InstalledProductRegistration("#210", "#212", "1.2.71.0", IconResourceID = 215)]
	[ProvideAutoLoad("E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F")]
	[Guid("F23F5914-6795-4CAA-A9A4-BD9E405B0DCB")]
	public sealed class DocumenterPackage : SqlVsPackage
	{
		/// <summary>
		/// Nothing to do here; logging and startup happen in SqlVsPackage.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DocumenterPackage()
		{
		}
	}
}
