using System;

namespace Devart.DbForge
{
	/// <summary>
	/// Joins a code editor to code completion (the completion window's adapters) while the editor is hosted.
	/// </summary>
	public interface ISqlCompleteWindowMultiHostHelper : IDisposable
	{
		bool IsHosted { get; }

		/// <summary>
		/// The host is untyped here; each implementation decides what it accepts.
		/// </summary>
		void CreateAdapterHelpers(object host);

		void RemoveAdapterHelpers();
	}
}
