/*
 * Registers the package that owns three tool windows and a menu resource, plus the usual product
 * entry and two auto-load contexts. The outline and session panes default to 150 by 350 at
 * position 50,50, and the history pane to 600 by 800 at the same spot. All three are placed
 * against the same window Guid. Runtime behaviour is inherited from SqlVsPackage.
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
	[ProvideToolWindow(typeof(DocumentOutlinePane),
		PositionX = 50,
		PositionY = 50,
		Width = 150,
		Height = 350,
		Window = "{3AE79031-E1BC-11D0-8F78-00A0C9110057}")]
	[ProvideToolWindow(typeof(DocumentSessionPane),
		PositionX = 50,
		PositionY = 50,
		Width = 150,
		Height = 350,
		Window = "{3AE79031-E1BC-11D0-8F78-00A0C9110057}")]
	[Guid("E3D67C28-293C-4843-845F-97BE1720CDE7")]
	[ProvideToolWindow(typeof(ExecutionHistoryPane),
		PositionX = 50,
		PositionY = 50,
		Width = 600,
		Height = 800,
		Window = "{3AE79031-E1BC-11D0-8F78-00A0C9110057}")]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[InstalledProductRegistration("#110", "#112", "5.7.193", IconResourceID = 115)]
	[ProvideAutoLoad("E80EF1CB-6D64-4609-8FAA-FEACFD3BC89F")]
	[ProvideMenuResource("SqlCompleteMenus.ctmenu", 1)]
	[ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
	public sealed class SqlCompletePackage : SqlVsPackage
	{
		/// <summary>
		/// Empty; the shell constructs the package, and Initialize in SqlVsPackage starts the
		/// integration.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SqlCompletePackage()
		{
		}
	}
}
