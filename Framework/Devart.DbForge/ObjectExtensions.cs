using System;

namespace Devart.DbForge
{
	public static class ObjectExtensions
	{
		/// <summary>
		/// Disposes <paramref name="value"/> if it is disposable.
		/// </summary>
		public static void TryDispose(this object value)
		{
			(value as IDisposable)?.Dispose();
		}
	}
}
