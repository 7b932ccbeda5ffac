/*
 * Attribute-only package registration: Guid, resource-backed product entry and icon, and a single
 * auto-load context. The inherited SqlVsPackage code creates and runs the integration module.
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
	[Guid("EC5E6241-A072-4554-96F2-06BFBA70310F")]
	[ProvideAutoLoad("E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F")]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[InstalledProductRegistration("#200", "#202", "1.0.26.0", IconResourceID = 205)]
	public sealed class MonitorPackage : SqlVsPackage
	{
		/// <summary>
		/// The base constructor logs entry; no other setup happens at construction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MonitorPackage()
		{
		}
	}
}
