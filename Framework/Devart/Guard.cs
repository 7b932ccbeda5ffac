using System;

namespace Devart
{
	/// <summary>
	/// Argument checks.
	/// </summary>
	public static class Guard
	{
		/// <summary>
		/// Throws when <paramref name="argument"/> is null; returns it otherwise.
		/// </summary>
		public static T ArgumentNotNull<T>(T argument, string name)
		{
			if (argument == null)
				throw new ArgumentNullException(name);
			return argument;
		}

		public static void ArgumentNotNullOrEmpty(string argument, string name)
		{
			if (string.IsNullOrEmpty(argument))
				throw new ArgumentException(string.Format("{0} must not be empty.", name), name);
		}

		public static void ArgumentNotNegative(int argument, string name)
		{
			if (argument < 0)
				throw new ArgumentOutOfRangeException(name, argument, string.Format("{0} must not be negative.", name));
		}

		/// <summary>
		/// Throws when <paramref name="value"/> is not of the type <paramref name="expectedType"/> (or derived from it).
		/// </summary>
		public static void CheckObjectType(Type expectedType, object value)
		{
			if (value != null && !expectedType.IsInstanceOfType(value))
				throw new ArgumentException(string.Format("{0} expected, {1} given.", expectedType.FullName, value.GetType().FullName));
		}
	}
}
