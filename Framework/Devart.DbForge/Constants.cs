using System;

namespace Devart.DbForge
{
	public static class Constants
	{
		/// <summary>
		/// Provider of SQL Server connections; the key of its IoC container.
		/// </summary>
		public static readonly Guid SqlProviderId = new Guid("7DB4A5A8-0C5B-4B4A-9B0E-4C1D3C0A5F21");
	}
}
