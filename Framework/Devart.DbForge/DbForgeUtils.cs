using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using Devart.Shell;

namespace Devart.DbForge
{
	/// <summary>
	/// Helpers of the database tools: script headers, the SQL log, captions and images of object kinds, option values.
	/// </summary>
	public static class DbForgeUtils
	{
		private static readonly Dictionary<string, int> images = new Dictionary<string, int>
		{
			{ "Database", 2701 }, { "Table", 2702 }, { "View", 2703 }, { "Procedure", 2704 }, { "StoredProcedure", 2704 },
			{ "Function", 2705 }, { "Trigger", 2706 }, { "Index", Devart.DbForge.UI.DesignImages.unique_index_16X16_gif }
		};

		/// <summary>
		/// The comment lines that open a generated script: its date, the server and the database; with
		/// <paramref name="addScriptExtension"/> also the USE of the database, so that the script runs where it was made.
		/// </summary>
		public static string GenerateScriptHeader(IDataConnectionSupport connectionSupport, bool addScriptExtension)
		{
			StringBuilder header = new StringBuilder();
			header.AppendLine("--");
			header.AppendLine("-- Script date " + DateTime.Now.ToString("G", CultureInfo.CurrentCulture));
			if (connectionSupport != null)
			{
				if (connectionSupport.ServerInformation != null)
					header.AppendLine("-- Server version: " + connectionSupport.ServerInformation.ServerVersion);
				header.AppendLine("-- Database: " + connectionSupport.Database);
			}
			header.AppendLine("--");
			if (addScriptExtension && !string.IsNullOrEmpty(connectionSupport?.Database))
				header.AppendLine().AppendLine("USE [" + connectionSupport.Database.Replace("]", "]]") + "]").AppendLine("GO");
			return header.ToString();
		}

		/// <summary>
		/// Writes SQL the program ran (or a change of <paramref name="dbObject"/> when <paramref name="sql"/> is empty) to the SQL log.
		/// </summary>
		public static void AddSqlToOutput(IDataConnectionSupport connectionSupport, IDbObject dbObject, string sql, bool isSql)
		{
			string text = string.IsNullOrEmpty(sql) && dbObject != null ? dbObject.ObjectType + " " + dbObject.FullName + " changed." : sql;
			if (!string.IsNullOrEmpty(text))
				QueryHelper.OutputTextToSqlLog(OutputMessageType.Output, text, isSql, connectionSupport?.ServerInformation);
		}

		/// <summary>
		/// The shell's image id of an object kind (-1 when it has none).
		/// </summary>
		public static int GetImageByType(string objectType)
		{
			int id;
			return images.TryGetValue(objectType ?? string.Empty, out id) ? id : -1;
		}

		/// <summary>
		/// The caption of an object kind: the glossary's word for it ("DdlTrigger" is "DDL Trigger"), else its words apart
		/// ("StoredProcedure" is "Stored Procedure"), plural when asked.
		/// </summary>
		public static string GetStringResourceByType(string objectType, bool plural = false)
		{
			string word = typeof(GlossaryRes).GetProperty(objectType ?? string.Empty)?.GetValue(null) as string;
			if (word != null)
				return plural ? word + "s" : word;
			StringBuilder caption = new StringBuilder();
			foreach (char letter in objectType ?? string.Empty)
			{
				if (char.IsUpper(letter) && caption.Length > 0)
					caption.Append(' ');
				caption.Append(letter);
			}
			return plural ? caption + "s" : caption.ToString();
		}

		/// <summary>
		/// An option's value from an option group (such as synchronization options), or the default when the group lacks it.
		/// </summary>
		public static T GetOptionValue<T>(object options, string name, T defaultValue)
		{
			IOptionGroup group = options as IOptionGroup;
			return group != null && group.IsOptionSupported(name) && group.GetValue(name) is T ? (T)group.GetValue(name) : defaultValue;
		}
	}

	/// <summary>
	/// Default names of new objects: a prefix by kind and the first number the database does not use yet.
	/// </summary>
	public static class DbObjectUIHelper
	{
		public static string GetPrefixByObjectType(string objectType)
		{
			return objectType == "StoredProcedure" ? "Procedure" : objectType;
		}

		/// <summary>
		/// The prefix and the lowest number from 1 that no name read by <paramref name="sql"/> (names in the database) has.
		/// </summary>
		public static string GetDefaultObjectName(string sql, IDataConnectionSupport connectionSupport, string database, string prefix)
		{
			HashSet<string> taken = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			if (!string.IsNullOrEmpty(sql) && connectionSupport != null)
				QueryHelper.ExecuteReader(connectionSupport, sql, reader => { while (reader.Read()) taken.Add(Convert.ToString(reader.GetValue(0), CultureInfo.InvariantCulture)); });
			for (int index = 1; ; index++)
			{
				string name = prefix + index.ToString(CultureInfo.InvariantCulture);
				if (!taken.Contains(name))
					return name;
			}
		}
	}

	/// <summary>
	/// An object whose text is parsed with or without ANSI quoted identifiers (SET QUOTED_IDENTIFIER).
	/// </summary>
	public interface IAnsiQuotesSettingProvider
	{
		bool AnsiQuotes { get; }
	}
}
