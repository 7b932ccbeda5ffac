/*
 * Holds three fixed Guid values, created once when the class is first used and shared read-only.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace PackageRegistrations
{
	internal static class ToolWindowGuids
	{
		public static readonly Guid PrimaryServiceGuid = new Guid("2196c0fc-a547-4877-859f-cf8b4f44d953");

		public static readonly Guid SecondaryServiceGuid = new Guid("b282502f-8043-480a-9905-6e447aa15520");

		public static readonly Guid TertiaryServiceGuid = new Guid("c0c039d8-7567-4a86-8de0-4258d1262ef3");
	}
}
