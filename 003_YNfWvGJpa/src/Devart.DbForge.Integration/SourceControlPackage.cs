/*
 * Declares a package that the shell auto-loads under either of two UI contexts. Its Guid
 * identifies it, and its product entry and icon come from resource IDs. It adds no code, so
 * startup, command routing and shutdown are those of SqlVsPackage.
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
	[ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
	[Guid("9198588B-92E0-4483-83C2-D8696D4735F8")]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[InstalledProductRegistration("#140", "#142", "1.3.64.0", IconResourceID = 145)]
	[ProvideAutoLoad("E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F")]
	public sealed class SourceControlPackage : SqlVsPackage
	{
		/// <summary>
		/// Nothing beyond the base constructor, which logs entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SourceControlPackage()
		{
		}
	}
}
