using System;
using System.Linq;
using System.Reflection;

namespace Devart.DbForge
{
	/// <summary>
	/// Finds the host program's assemblies and types by name.
	/// </summary>
	public static class AddinUtils
	{
		/// <summary>
		/// Gets a loaded assembly by its simple name, or loads it.
		/// </summary>
		/// <param name="throwOnError">Whether a missing assembly throws; otherwise <b>null</b> is returned.</param>
		public static Assembly GetAssembly(string name, bool throwOnError)
		{
			Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
			if (assembly != null)
				return assembly;
			try
			{
				return Assembly.Load(name);
			}
			catch (Exception) when (!throwOnError)
			{
				return null;
			}
		}

		public static Type CreateType(string assemblyName, string typeName)
		{
			return GetAssembly(assemblyName, true).GetType(typeName, true);
		}
	}
}
