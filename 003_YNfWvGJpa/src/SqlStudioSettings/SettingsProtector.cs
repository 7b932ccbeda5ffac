/*
 * Snapshots the whole SqlStudio settings store into memory and can restore it. Save must come
 * before Rollback: each Save replaces the backup, and Rollback rewinds it, imports it and disposes
 * it, so another rollback needs a new Save.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.SqlServer.Management.UserSettings;

using System.IO;
using Devart.DbForge.Integration.Interfaces;

namespace SqlStudioSettings
{
	internal class SettingsProtector : ISSMSSettingsProtector
	{
		private MemoryStream settingsBackup;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Save()
		{
			Settings<SqlStudio>.Export(settingsBackup = new MemoryStream());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Rollback()
		{
			// The stream is rewound because Export leaves its position at the end.
			settingsBackup.Position = 0L;
			Settings<SqlStudio>.Import(settingsBackup);
			settingsBackup.Dispose();
		}
	}
}
