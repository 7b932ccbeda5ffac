using System;
using System.Globalization;
using System.Text;
using Devart.Shell;

namespace Devart.DbForge
{
	/// <summary>
	/// Helpers of the object editors: script headers, the SQL log of saved objects, option values.
	/// </summary>
	public static partial class DbForgeUtils
	{
		/// <summary>
		/// The comment lines a script starts with (date, server, database), with the SET options a script for the server needs when
		/// <paramref name="addScriptExtension"/>.
		/// </summary>
		public static string GenerateScriptHeader(IDataConnectionSupport connectionSupport, bool addScriptExtension)
		{
			StringBuilder header = new StringBuilder("--\r\n-- Script date ").Append(DateTime.Now.ToString("g", CultureInfo.CurrentCulture)).Append("\r\n");
			if (connectionSupport != null)
				header.Append("-- Server version: ").Append(connectionSupport.ServerInformation?.ServerVersion).Append("\r\n-- Database: ").Append(connectionSupport.Database).Append("\r\n");
			header.Append("--\r\n");
			if (addScriptExtension)
				header.Append("\r\nSET ANSI_NULLS, ANSI_PADDING, ANSI_WARNINGS, ARITHABORT, CONCAT_NULL_YIELDS_NULL, QUOTED_IDENTIFIER ON\r\nSET NUMERIC_ROUNDABORT OFF\r\nGO\r\n");
			return header.ToString();
		}

		/// <summary>
		/// Writes to the SQL log that <paramref name="dbObject"/> is being saved, or the script <paramref name="sql"/> when <paramref name="isSql"/>.
		/// </summary>
		public static void AddSqlToOutput(IDataConnectionSupport connectionSupport, IDbObject dbObject, string sql, bool isSql)
		{
			string text = isSql || dbObject == null ? sql : string.Format(CultureInfo.CurrentCulture, "Saving {0} {1}", dbObject.ObjectType.ToLowerInvariant(), dbObject.FullName) + (string.IsNullOrEmpty(sql) ? string.Empty : "\r\n" + sql);
			QueryHelper.OutputTextToSqlLog(OutputMessageType.Information, text, isSql, connectionSupport?.ServerInformation);
		}

		/// <summary>
		/// The value of option <paramref name="name"/>, <paramref name="defaultValue"/> when the group has no such option or another kind of value.
		/// </summary>
		public static T GetOptionValue<T>(IOptionGroup options, string name, T defaultValue)
		{
			object value = options != null && options.IsOptionSupported(name) ? options.GetValue(name) : null;
			return value is T ? (T)value : defaultValue;
		}
	}
}
