namespace Devart.DbForge
{
	/// <summary>
	/// Provides values describing the phase of refactoring.
	/// </summary>
	public enum RefactorPhase
	{
		/// <summary>
		/// Dependencies are being checked.
		/// </summary>
		DependencyCheck,

		/// <summary>
		/// Dependencies are ready.
		/// </summary>
		DependenciesReady,

		/// <summary>
		/// Refactoring script is being generated.
		/// </summary>
		ScriptGeneration,

		///	<summary>
		///	Refactoring script is being executed.
		///	</summary>
		ScriptExecution,

		///	<summary>
		///	Refactoring operation is completed.
		///	</summary>
		Completed,

		///	<summary>
		///	Refactoring operation is canceled.
		///	</summary>
		Canceled,

		///	<summary>
		///	Refactoring operation is failed.
		///	</summary>
		Failed
	}
}
