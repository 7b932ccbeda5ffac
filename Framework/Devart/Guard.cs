using System;

namespace Devart
{
	/// <summary>
	/// Argument checks.
	/// </summary>
	public static class Guard
	{
		public static void ArgumentNotNull(object argument, string name)
		{
			if (argument == null)
				throw new ArgumentNullException(name);
		}
	}
}
