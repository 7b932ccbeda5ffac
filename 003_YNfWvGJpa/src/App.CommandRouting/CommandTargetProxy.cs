/*
 * Wraps an existing OLE command target so that commands the integration module claims are handled
 * by the module, and every other command falls through to the wrapped target. Exec and QueryStatus
 * both build an IdentifiedCommand from the group GUID and id, then ask IsSupportedCommand. For
 * claimed commands they invoke or update through the module; for the rest they delegate unchanged.
 * For status queries, the module's IntegrationCommandStatus is translated into OLECMDF bits, and
 * any text it returns is written back into the caller's OLECMDTEXT buffer. Exceptions go to
 * ServiceManager.HandleException and become a -1 return code.
 */
using System;
using System.Runtime.InteropServices;
using Devart;
using Devart.DbForge.Integration;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using Guard = Devart.Guard;

namespace App.CommandRouting
{
	internal class CommandTargetProxy : IOleCommandTarget
	{
		private IOleCommandTarget internalTarget;
		/// <summary>
		/// Exec and QueryStatus dereference this on every call, so it must be non-null for them to
		/// work; only internalTarget is checked in the constructor.
		/// </summary>
		private IIntegrationModule integrationModule;

		public CommandTargetProxy(IOleCommandTarget internalTarget, IIntegrationModule integrationModule)
		{
			Guard.ArgumentNotNull(internalTarget, "internalTarget");
			this.internalTarget = internalTarget;
			this.integrationModule = integrationModule;
		}

		/// <summary>
		/// Each status bit is mapped on its own to its OLECMDF counterpart. For example,
		/// Enabled|Supported yields OLECMDF_ENABLED|OLECMDF_SUPPORTED, which is 3. Bits without a
		/// case here are dropped.
		/// </summary>
		private OLECMDF ToOleCommandFlags(IntegrationCommandStatus status)
		{
			OLECMDF flags = 0;
			if (status.HasFlag(IntegrationCommandStatus.Enabled))
			{
				flags |= OLECMDF.OLECMDF_ENABLED;
			}
			if (status.HasFlag(IntegrationCommandStatus.Supported))
			{
				flags |= OLECMDF.OLECMDF_SUPPORTED;
			}
			if (status.HasFlag(IntegrationCommandStatus.Latched))
			{
				flags |= OLECMDF.OLECMDF_LATCHED;
			}
			if (status.HasFlag(IntegrationCommandStatus.NinchedForDisabled))
			{
				flags |= OLECMDF.OLECMDF_NINCHED;
			}
			if (status.HasFlag(IntegrationCommandStatus.Invisible))
			{
				flags |= OLECMDF.OLECMDF_INVISIBLE;
			}
			return flags;
		}

		private bool IsSupportedCommand(IVsCommand command)
		{
			return integrationModule.IsSupportedCommand(command);
		}

		/// <summary>
		/// Returns 0 even when the module throws, because the exception is already reported here.
		/// Exec would otherwise turn it into -1.
		/// </summary>
		private int InvokeCommand(IVsCommand command)
		{
			try
			{
				integrationModule.InvokeCommand(command);
			}
			catch (Exception exception)
			{
				ServiceManager.HandleException(integrationModule, exception);
			}
			return 0;
		}

		/// <summary>
		/// Only the first OLECMD entry gets flags, matching QueryStatus, which routes on
		/// commands[0] alone.
		/// </summary>
		private int UpdateCommand(IVsCommand command, OLECMD[] commands, IntPtr commandText)
		{
			IntegrationCommandStatus integrationCommandStatus = 0;
			// If the caller passed an OLECMDTEXT buffer, its current rgwz text is handed to the
			// module, which may replace it. Status starts at 0, so only the flags the module sets
			// are reported.
			string statusText = commandText == IntPtr.Zero ? null : Marshal.PtrToStringUni((IntPtr)((long)commandText + (long)Marshal.OffsetOf(typeof(OLECMDTEXT), "rgwz")));
			integrationModule.UpdateCommand(command, ref integrationCommandStatus, ref statusText);
			commands[0].cmdf = (uint)ToOleCommandFlags(integrationCommandStatus);
			// A null statusText leaves the caller's buffer untouched.
			SetCommandText(commandText, statusText);
			return 0;
		}

		/// <summary>
		/// Returns 0 for module-handled commands; otherwise the wrapped target's own result is
		/// passed through.
		/// </summary>
		public int Exec(ref Guid commandGroup, uint commandId, uint options, IntPtr input, IntPtr output)
		{
			try
			{
				IdentifiedCommand command = new IdentifiedCommand(commandGroup, commandId);
				if (IsSupportedCommand(command))
				{
					return InvokeCommand(command);
				}
				return internalTarget.Exec(ref commandGroup, commandId, options, input, output);
			}
			catch (Exception exception)
			{
				ServiceManager.HandleException(this, exception);
				return -1;
			}
		}

		public int QueryStatus(ref Guid commandGroup, uint commandCount, OLECMD[] commands, IntPtr commandText)
		{
			try
			{
				// Routing for the whole call is decided by the first command alone.
				uint cmdID = commands[0].cmdID;
				IdentifiedCommand command = new IdentifiedCommand(commandGroup, cmdID);
				if (IsSupportedCommand(command))
				{
					return UpdateCommand(command, commands, commandText);
				}
				return internalTarget.QueryStatus(ref commandGroup, commandCount, commands, commandText);
			}
			catch (Exception exception)
			{
				ServiceManager.HandleException(this, exception);
				return -1;
			}
		}

		/// <summary>
		/// Copies at most cwBuf - 1 chars into rgwz, adds a null terminator and sets cwActual to
		/// the count including it. Example: cwBuf 5 and text "Refresh" copy "Refr", write the
		/// terminator at char 4 and set cwActual to 5.
		/// </summary>
		private static void SetCommandText(IntPtr commandText, string text)
		{
			if (commandText == IntPtr.Zero || text == null)
			{
				return;
			}
			// The struct copy is read only to learn cwBuf. All writes go to unmanaged memory at
			// field offsets, so the caller's buffer itself changes.
			OLECMDTEXT cmdText = (OLECMDTEXT)Marshal.PtrToStructure(commandText, typeof(OLECMDTEXT));
			char[] chars = text.ToCharArray();
			IntPtr textOffset = Marshal.OffsetOf(typeof(OLECMDTEXT), "rgwz");
			IntPtr actualOffset = Marshal.OffsetOf(typeof(OLECMDTEXT), "cwActual");
			int length = Math.Min((int)cmdText.cwBuf - 1, chars.Length);
			Marshal.Copy(chars, 0, (IntPtr)((long)commandText + (long)textOffset), length);
			// Chars are two bytes each, so the terminator sits length * 2 bytes past rgwz.
			Marshal.WriteInt16((IntPtr)((long)commandText + (long)textOffset + length * 2), 0);
			Marshal.WriteInt32((IntPtr)((long)commandText + (long)actualOffset), length + 1);
		}
	}
}
