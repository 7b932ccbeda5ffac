/*
 * Declares a package that the shell finds by its Guid, lists through resource strings and an icon
 * ID, and loads when one UI context becomes active. Its behaviour is inherited unchanged from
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
	[Guid("8B8C870A-0F6B-4FAD-A948-6320A2124BF7")]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[InstalledProductRegistration("#170", "#172", "4.0.70.0", IconResourceID = 175)]
	[ProvideAutoLoad("E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F")]
	public sealed class DataGenerationPackage : SqlVsPackage
	{
		/// <summary>
		/// Adds nothing; the base constructor runs first and writes the entry trace.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataGenerationPackage()
		{
		}
	}
}
