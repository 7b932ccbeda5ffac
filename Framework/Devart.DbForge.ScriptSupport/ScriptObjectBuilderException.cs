using System;
using Devart.Shell;

namespace Devart.DbForge.ScriptSupport
{
	/// <summary>
	/// An error of a script that objects are read from.
	/// </summary>
	public class ScriptObjectBuilderException : Exception
	{
		public ScriptObjectBuilderException(IError error) : base(error.Description)
		{
			Error = error;
		}

		public IError Error { get; }
	}
}
