/*
 * Passes messages and exceptions to System.Diagnostics.Trace, errors through TraceError, so
 * configured trace listeners receive them.
 */
using System;
using System.Diagnostics;

namespace Devart.Shell.Common
{
	/// <summary>
	/// Writes diagnostics to the trace listeners.
	/// </summary>
	public static class Tracer
	{
		public static void WriteLine(string message)
		{
			Trace.WriteLine(message);
		}

		public static void WriteErrorLine(string message)
		{
			Trace.TraceError(message);
		}

		public static void WriteException(Exception exception)
		{
			Trace.TraceError(exception.ToString());
		}
	}
}
