using System;
using System.Diagnostics;
using Devart.Shell;
using EnvDTE80;

namespace Devart.DbForge.Integration
{
	/// <summary>
	/// The add-in's log: lines go to the trace listeners under the log's name.
	/// </summary>
	public class Log
	{
		private readonly string name;

		public Log(string name)
		{
			this.name = name;
		}

		public void TraceInformation(string message)
		{
			Trace.TraceInformation("{0}: {1}", name, message);
		}

		public void TraceException(Exception exception)
		{
			Trace.TraceError("{0}: {1}", name, exception);
		}
	}

	public static class IntegrationUtil
	{
		public static Log CreateLog()
		{
			return new Log("dbForge");
		}
	}

	public static class ErrorReportHelper
	{
		/// <summary>
		/// Reports an error of the add-in to the user.
		/// </summary>
		public static void ProcessErrorReport(Exception exception, Log log, DTE2 dte)
		{
			log.TraceInformation("Error report: " + exception.Message);
			ServiceManager.TryGetService<IMessageService>()?.ShowError(ServiceManager.MainWindow, exception.Message);
		}
	}
}
