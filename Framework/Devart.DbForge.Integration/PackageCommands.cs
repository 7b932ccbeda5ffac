using System;

namespace Devart.DbForge.Integration
{
	/// <summary>
	/// The add-in's commands in the host's menus, as the package's command table lists them: the command set, and for
	/// each id the shell command it runs and its caption.
	/// </summary>
	public static class PackageCommands
	{
		public static readonly Guid CommandSet = new Guid("5B8B6E0C-3F7D-4C59-9A4E-2D1C6B8E7A10");

		public class Entry
		{
			public Entry(uint id, string name, string category, string text)
			{
				Id = id;
				Name = name;
				Category = category;
				Text = text;
			}

			public uint Id { get; }

			public string Name { get; }

			public string Category { get; }

			public string Text { get; }
		}

		/// <summary>
		/// The commands of the object documents.
		/// </summary>
		public static readonly Entry[] All =
		{
			new Entry(0x0100, "UpdateDatabase", "Document", "Update Database"),
			new Entry(0x0101, "ScriptChanges", "Document", "Script Changes"),
			new Entry(0x0102, "ScriptChangesToQuery", "Document", "Script Changes to New SQL Window"),
			new Entry(0x0103, "ScriptChangesToClipboard", "Document", "Script Changes to Clipboard"),
			new Entry(0x0104, "RefreshDbObject", "Document", "Refresh")
		};
	}
}
