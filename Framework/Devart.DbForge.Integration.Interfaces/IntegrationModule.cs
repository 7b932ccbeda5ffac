using System;

namespace Devart.DbForge.Integration.Interfaces
{
	/// <summary>
	/// The add-in's part that the VS package starts, asks before closing and routes its commands to.
	/// </summary>
	public interface IIntegrationModule
	{
		void FinishStartup();

		void BeginClose();

		void QueryClose(out bool canClose);

		void Close();

		bool IsSupportedCommand(IVsCommand command);

		void UpdateCommand(IVsCommand command, ref IntegrationCommandStatus status, ref string text);

		void InvokeCommand(IVsCommand command);
	}

	/// <summary>
	/// A command of the host identified by its group and id.
	/// </summary>
	public interface IVsCommand
	{
		Guid Group { get; }

		uint Id { get; }
	}

	[Flags]
	public enum IntegrationCommandStatus
	{
		Enabled = 1,
		Supported = 2,
		Latched = 4,
		NinchedForDisabled = 8,
		Invisible = 16
	}
}
