/*
 * Registers a package type whose work is all inherited from SqlVsPackage. The attributes give its
 * Guid and its resource-based product entry, and two ProvideAutoLoad contexts mean the shell loads
 * it when either of them becomes active.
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
	[InstalledProductRegistration("#150", "#152", "1.3.57.0", IconResourceID = 155)]
	[Guid("8C46DEF6-95D7-4F9A-93D5-98F9FAAC0DA2")]
	[ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
	[ProvideAutoLoad("E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F")]
	public sealed class DataPumpPackage : SqlVsPackage
	{
		/// <summary>
		/// Empty constructor; the base class logs construction, and the setup runs later in
		/// Initialize.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataPumpPackage()
		{
		}
	}
}
