namespace compLangSvc
{
	/// <summary>
	/// A control whose text gets code completion; told when its state changes.
	/// </summary>
	public interface ICodeComplitionSupport
	{
		/// <summary>
		/// Takes no arguments, so the implementer has to read its new state itself.
		/// </summary>
		void ChangeState();
	}
}
