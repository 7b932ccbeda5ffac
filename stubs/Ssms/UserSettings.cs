// Stand-in for SSMS's user settings store (SSMS is not available here): settings objects kept by type, exported and
// imported as XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace Microsoft.SqlServer.Management.UserSettings
{
	/// <summary>
	/// The settings of SQL Server Management Studio: named values.
	/// </summary>
	[DataContract]
	public class SqlStudio
	{
		[DataMember]
		public Dictionary<string, string> Values { get; set; } = new Dictionary<string, string>();
	}

	public static class Settings<T> where T : new()
	{
		public static T Current { get; set; } = new T();

		public static void Export(Stream stream)
		{
			new DataContractSerializer(typeof(T)).WriteObject(stream, Current);
		}

		public static void Import(Stream stream)
		{
			Current = (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
		}
	}
}
