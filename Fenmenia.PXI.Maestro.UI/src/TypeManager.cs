/*
 * Loads the application's UI assemblies and any custom module assemblies listed in the registry,
 * then keeps a single shared list of reflected types for lookup and instantiation. The static
 * constructor runs first: it loads every matching DLL beside the executable, then reads the HKLM
 * custom module key's System and User branches and loads each module's GUI path through
 * AssemblyManager.LoadFile. The list of types is filled only by LoadAssemblyTypes. FindType,
 * FindSettingType and GetTestPlanStructureProviders then search that list in load order.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Resources;
using System.CodeDom.Compiler;
using Microsoft.Win32;

using Fenmenia.PXI.Maestro.UI.Common;
using Fenmenia.PXI.Maestro.ResultWriter;
namespace Fenmenia.PXI.Maestro.UI
{
    internal class TypeManager
    {
        private const string CustomModuleKeyName = "Software\\Fenmenia\\PXIMaestro\\CustomModule";
        private const string CustomModuleGUIValueName = "GUI";

        /// <summary>
        /// Created by the static constructor, so GetTypeManager returns this same instance to every
        /// caller once the class is initialized.
        /// </summary>
        private static TypeManager theTypeManager;
        private List<Type> loadedTypes = new List<Type>();
        public static TypeManager GetTypeManager()
        {
            return theTypeManager;
        }
        static TypeManager()
        {
            theTypeManager = new TypeManager();
            // Loading Maestro Core Modules(GUI)
            string appDir = Application.StartupPath;
            // GetFiles returns rooted paths, so the Path.Combine below gives back each item as it
            // is.
            string[] files = Directory.GetFiles(appDir, "Fenmenia.PXI.Maestro.UI.*.dll");
            foreach (string item in files)
            {
                string guiPath = Path.Combine(appDir, item);
                // Core modules pass CustomType.None and no module name, unlike registry modules,
                // which pass their branch and subkey name.
                AssemblyManager.LoadFile(guiPath, CustomType.None, null);
            }
            // Load Custom Module(GUI)
            try
            {
                RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(CustomModuleKeyName);
                if (rootKey != null)
                {
                    // System modules are loaded before User modules, and each subkey name under a
                    // branch is used as the module name.
                    CustomType[] moduleTypes = { CustomType.System, CustomType.User };
                    foreach (CustomType moduleType in moduleTypes)
                    {
                        RegistryKey typeKey = rootKey.OpenSubKey(moduleType.ToString());

                        if (typeKey != null)
                        {
                            string[] subs = typeKey.GetSubKeyNames();

                            if (subs != null)
                            {
                                foreach (String sub in subs)
                                {
                                    RegistryKey moduleKey = typeKey.OpenSubKey(sub);
                                    if (moduleKey != null)
                                    {
                                        // GetValueKind throws when the value is absent, so a
                                        // missing GUI value is mapped to Unknown here and falls
                                        // through to the error message below.
                                        RegistryValueKind valueType = moduleKey.GetValue(CustomModuleGUIValueName) != null
                                            ? moduleKey.GetValueKind(CustomModuleGUIValueName)
                                            : RegistryValueKind.Unknown;
                                        // Only a plain string is accepted; an ExpandString or any
                                        // other kind is reported as incorrect.
                                        if (valueType == RegistryValueKind.String)
                                        {
                                            String guiPath = (String)moduleKey.GetValue(CustomModuleGUIValueName);
                                            if (guiPath != null)
                                            {
                                                try
                                                {
                                                    // This per-module catch reports the failure and lets
                                                    // the remaining modules load.
                                                    AssemblyManager.LoadFile(guiPath, moduleType, sub);
                                                }
                                                catch (Exception ex)
                                                {
                                                    // report error and move on
                                                    MessageBox.Show(String.Format("Error loading Custom Module definitions for {0}({1}): {2}", sub, moduleType.ToString(), ex.Message));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // handle no module file name error
                                            MessageBox.Show(String.Format("GUI registry value missing or incorrect type for Custom Module definitions {0}({1})", sub, moduleType.ToString()));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached on a registry read failure outside a module load, which stops all
                // further custom module loading.
                MessageBox.Show("Error reading Custom Module registry data: " + ex.Message);
            }
        }
        /// <summary>
        /// Every type in the assembly is appended, with no check for duplicates, so loading the
        /// same assembly twice lists its types twice.
        /// </summary>
        public void LoadAssemblyTypes(Assembly assembly)
        {
            Type[] assmTyeps = assembly.GetTypes();
            foreach (Type item in assmTyeps)
            {
                loadedTypes.Add(item);
            }
        }
        /// <summary>
        /// Linear search by full name; the first loaded type wins if names repeat, and null means
        /// no match.
        /// </summary>
        public Type FindType(String name)
        {
            foreach (Type item in loadedTypes)
            {
                if (item.FullName == name)
                {
                    return item;
                }
            }
            return null;
        }
        public Type FindSettingType(String name)
        {
            Type findedType = FindType(name);
            if (findedType == null)
            {
                return null;
            }
            else if (findedType.IsEnum || findedType.IsValueType)
            {
                return findedType;
            }
            return null;
        }
        public List<TestPlanStructureProvider> GetTestPlanStructureProviders()
        {
            List<TestPlanStructureProvider> ret = new List<TestPlanStructureProvider>();
            foreach (Type item in loadedTypes)
            {
                // Abstract classes and interfaces are skipped because they cannot be instantiated.
                if ((item.IsAbstract == false) && typeof(TestPlanStructureProvider).IsAssignableFrom(item))
                {
                    // Each call builds fresh instances, and a type without a public parameterless
                    // constructor makes CreateInstance throw out of this method.
                    object element = System.Activator.CreateInstance(item);
                    TestPlanStructureProvider newElement = element as TestPlanStructureProvider;
                    if (newElement != null)
                    {
                        ret.Add(newElement);
                    }
                }
            }
            return ret;
        }
    }
}
