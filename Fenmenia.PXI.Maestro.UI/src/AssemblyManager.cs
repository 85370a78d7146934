/*
 * Caches assemblies loaded from file paths, keyed by path, and records the CustomType and custom
 * name given when each was first loaded. A repeat LoadFile call for the same path returns the
 * cached assembly and discards the new type and name. The lookup methods return CustomType.None or
 * null for assemblies not loaded here.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Fenmenia.PXI.Maestro.UI
{
	class AssemblyManager
	{
		private static Dictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>();
		private static Dictionary<Assembly, CustomType> assemblyTypes = new Dictionary<Assembly, CustomType>();
		private static Dictionary<Assembly, string> customNames = new Dictionary<Assembly, string>();

		public static Assembly LoadFile(string assemblyFileName, CustomType customType, string customName)
		{
			TypeManager typeManager = TypeManager.GetTypeManager();
			// Has this assembly been loaded before ?
			if (assemblies.ContainsKey(assemblyFileName))
			{
				return assemblies[assemblyFileName];
			}

			// Load the assembly and add it to the dictionary
			Assembly assembly = Assembly.LoadFile(assemblyFileName);
			// All three entries are added before LoadAssemblyTypes runs, so both lookups already
			// answer for this assembly during that call.
			assemblies.Add(assemblyFileName, assembly);
			assemblyTypes.Add(assembly, customType);
			customNames.Add(assembly, customName);

			// Retrieve information about this assembly
			typeManager.LoadAssemblyTypes(assembly);

			return assembly;
		}

        public static CustomType GetAssemblyType(Assembly assembly)
        {
			if (assemblyTypes.ContainsKey(assembly))
			{
				return assemblyTypes[assembly];
			}
			return CustomType.None;
        }

        public static CustomType GetAssemblyType(Type type)
        {
			return GetAssemblyType(type.Assembly);
		}

		public static string GetCustomName(Assembly assembly)
		{
			// assemblyTypes and customNames are always filled together, so this key test also
			// covers customNames.
			if (assemblyTypes.ContainsKey(assembly))
			{
				return customNames[assembly];
			}
			return null;
		}

		public static string GetCustomName(Type type)
		{
			return GetCustomName(type.Assembly);
		}
		
	}
}
