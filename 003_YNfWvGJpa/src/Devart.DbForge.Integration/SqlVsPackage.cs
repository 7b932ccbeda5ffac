/*
 * Base Visual Studio package that hosts one integration module for its lifetime. Initialize, or a
 * direct Start call, creates the module, hooks IDE shutdown and subscribes to shell property
 * changes. When the shell reports that it is initialized, the subscription is dropped, the module
 * finishes startup, and a proxy carrying the module replaces the package's command-target service.
 * Close requests go to the module before the base package, and Dispose closes the module.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Devart.DbForge.Integration.Interfaces;
using PackageRegistrations;
using App.CommandRouting;

using EnvDTE;
using EnvDTE80;
using Env = EnvDTE.AddIn;
using Interfaces = Devart.DbForge.Integration.Interfaces;
using Devart.Shell.Common;

namespace Devart.DbForge.Integration
{
	public class SqlVsPackage :
		Package,
		IVsShellPropertyEvents
	{
		/// <summary>
		/// Shared by every package instance and created once in the static constructor.
		/// </summary>
		private static readonly Log log;

		private EnvDTE80.DTE2 dte;

		/// <summary>
		/// Kept in a field so the event object carrying the BeginClose handler stays referenced by
		/// the package.
		/// </summary>
		private EnvDTE.DTEEvents dteEvents;

		private Interfaces.IIntegrationModule integrationModule;

		private IVsShell vsShell;

		/// <summary>
		/// Cookie returned by AdviseShellPropertyChanges; OnShellPropertyChange needs it to
		/// unsubscribe.
		/// </summary>
		private uint shellPropertyCookie;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static SqlVsPackage()
		{
			log = IntegrationUtil.CreateLog();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SqlVsPackage()
		{
			log.TraceInformation(string.Format("Entering constructor for: {0}", ToString()));
		}

		protected override void Initialize()
		{
			base.Initialize();
			// Base initialization runs first; then the DTE and IVsShell services are taken from
			// the package and passed to Start.
			Start((EnvDTE80.DTE2)GetService(typeof(SDTE)), (IVsShell)GetService(typeof(SVsShell)));
		}

		/// <summary>
		/// Creates the integration module and joins it to the shell. SSMS runs it from <see cref="Initialize"/>; the SSMS
		/// stand-in calls it directly, since a package can't be sited under Mono.
		/// </summary>
		public void Start(EnvDTE80.DTE2 dte, IVsShell vsShell)
		{
			this.dte = dte;
			this.vsShell = vsShell;
			// The module is created before the shutdown and property hooks, so their handlers find
			// it set.
			integrationModule = new IntegrationModule(dte);
			dteEvents = dte.Events.DTEEvents;
			dteEvents.OnBeginShutdown += BeginClose;
			Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(vsShell.AdviseShellPropertyChanges(this, out shellPropertyCookie));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RegisterCommandTarget()
		{
			SqlVsPackage sqlVsPackage = this;
			System.Type serviceType = typeof(Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget);
			// The package's current IOleCommandTarget service (null if there is none or it is
			// another type) is wrapped with the module in a proxy, and the proxy takes its place
			// in the service container.
			CommandTargetProxy serviceInstance = new CommandTargetProxy(((System.IServiceProvider)sqlVsPackage).GetService(serviceType) as Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget, integrationModule);
			((IServiceContainer)sqlVsPackage).RemoveService(serviceType);
			((IServiceContainer)sqlVsPackage).AddService(serviceType, serviceInstance);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BeginClose()
		{
			// The check matters because Dispose clears the module, and shutdown events may still
			// arrive.
			if (integrationModule != null)
			{
				integrationModule.BeginClose();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override int QueryClose(out bool canClose)
		{
			if (integrationModule == null)
			{
				return base.QueryClose(out canClose);
			}
			// The module can veto closing: with canClose false the method returns 0 at once, and
			// the base package is never asked.
			integrationModule.QueryClose(out canClose);
			if (!canClose)
			{
				return 0;
			}
			return base.QueryClose(out canClose);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FinishStartup()
		{
			try
			{
				// A cancellation from the module's startup is ignored and the command target is
				// still registered. Any other exception skips registration and reaches
				// OnShellPropertyChange's handler.
				integrationModule?.FinishStartup();
			}
			catch (OperationCanceledException)
			{
			}
			RegisterCommandTarget();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int OnShellPropertyChange(int propid, object var)
		{
			try
			{
				// Only the shell-initialized property is acted on. The handler unsubscribes first,
				// so later changes no longer reach the package and startup finishes once.
				if (propid == (int)__VSSPROPID4.VSSPROPID_ShellInitialized)
				{
					vsShell.UnadviseShellPropertyChanges(shellPropertyCookie);
					FinishStartup();
				}
			}
			catch (Exception ex)
			{
				log.TraceException(ex);
				ErrorReportHelper.ProcessErrorReport(ex, log, dte);
			}
			// Always reports 0; failures are logged and sent to the error report helper, not
			// returned.
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// After base disposal, the module is closed and cleared, so BeginClose and QueryClose
			// later skip it.
			base.Dispose(disposing);
			if (integrationModule != null)
			{
				integrationModule.Close();
				integrationModule = null;
			}
		}
	}
}
