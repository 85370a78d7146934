/*
 * Builds one shared catalogue of measurement module definitions. It asks the TypeManager for every
 * test plan structure provider, parses each provider's embedded XML definition and its optional
 * extension file, and stores the test groups in a dictionary keyed by TestGroupTypeName. Each
 * TestGroupDefinition reads its Setting, GUISetting, Measurements and Result children in one pass,
 * then resolves type names and cross-references in a second pass, because results refer to
 * measurements and to other results by name. After loading, any group whose declared GUI or module
 * features fall outside the static masks is removed with a message. SetErrorLogForm must run
 * before the first GetTestPlanStructure call, because the singleton constructor reads the static
 * log form and warning preference only once.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32;

using Fenmenia.PXI.Maestro.UI.Common;
using Fenmenia.PXI.Maestro.ResultWriter;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.IO;

namespace Fenmenia.PXI.Maestro.UI
{
    class TestPlanStructure
    {
        /// <summary>
        /// Shared log form that the singleton constructor reports to. While it is null, the
        /// no-provider message falls back to a MessageBox, and the version notice, the loading
        /// notices and the missing-feature warnings are not reported at all.
        /// </summary>
        private static ErrorLogForm errorLogForm;
        private static bool suppressInitiaWarnings;
        /// <summary>
        /// Stores the log form and copies the suppress-initial-warnings preference into statics.
        /// Only a TestPlanStructure built after this call sees these values, because the
        /// constructor runs once and later calls to this method do not rebuild the catalogue.
        /// </summary>
        public static void SetErrorLogForm(ErrorLogForm errorLogForm, UserPreferences userPreferences)
        {
            TestPlanStructure.errorLogForm = errorLogForm;
            suppressInitiaWarnings = userPreferences.GeneralSettings.SuppressInitialWarnings;
        }

        private static TestPlanStructure theStructure;
        /// <summary>
        /// Lazy singleton accessor. The first call runs the private constructor, which loads and
        /// validates every provider. Every later call returns that same instance, so nothing is
        /// reloaded or rechecked in this process.
        /// </summary>
        public static TestPlanStructure GetTestPlanStructure()
        {
            if (theStructure == null)
            {
                theStructure = new TestPlanStructure();
            }
            return theStructure;
        }

        /// <summary>
        /// Bitmask of GUI features this application can handle. A group whose requiredGUIFeatures
        /// include any bit outside this mask is removed in the constructor. For example, a group
        /// that requires only V_3_0_3 passes, because (required &amp; ~supported) is 0.
        /// </summary>
        internal static GUIFeatures SupportedGUIFeatures = GUIFeatures.V_3_0_3 | GUIFeatures.V_3_0_4;

        /// <summary>
        /// Module features whose absence only produces a log warning. The constructor tests
        /// (WarningModuleFeatures &amp; ~moduleFeatures), so a group that does not declare
        /// GetMeasurementsForNamedSettings is kept, but that feature is named in a WARNING line
        /// when a log form is set.
        /// </summary>
        internal static ModuleFeatures WarningModuleFeatures = ModuleFeatures.GetMeasurementsForNamedSettings;
        /// <summary>
        /// Module features whose absence removes a group. With the value 0, the test (0 &amp;
        /// ~moduleFeatures) is always 0, so this check excludes nothing until bits are added here.
        /// </summary>
        internal static ModuleFeatures ErrorModuleFeatures = 0;

        // Resolve generic types like int, double, List<tX>, Method
        // Not defined for custom types like Band
        private static Type ResolveType(string typeName)
        {
            // Trims the name so that surrounding whitespace from an XML attribute value does not
            // stop the lookups below from matching.
            typeName = typeName.Trim();

            bool arrayType = false;
            // Strips one trailing "[]" and remembers it, so "System.Double[]" is looked up as
            // "System.Double" and wrapped back into double[] at the end. Only one level is
            // stripped per call.
            if (typeName.EndsWith("[]"))
            {
                arrayType = true;
                typeName = typeName.Substring(0, typeName.Length - 2);
            }

            // Type.GetType with a name that is not assembly-qualified searches only the calling
            // assembly and the core library. Types from measurement suites therefore need the
            // TypeManager fallback below.
            Type type = Type.GetType(typeName);

            if (type == null)
            {
                // Second chance: asks the TypeManager to find the name among the setting types it
                // knows. MeasurementsDefinition.ResolveTypes relies on this path to find enums
                // defined in library assemblies.
                type = TypeManager.GetTypeManager().FindSettingType(typeName);
            }

            if (type == null)
            {
                // Last-resort mapping of one designer editor name to its type. This lets an
                // editorTypeName attribute name it even when the two lookups above do not find it.
                switch (typeName)
                {
                    case "System.Windows.Forms.Design.FileNameEditor":
                        return typeof(FileNameEditor);
                }
            }


            // A name that is not found by any of the three lookups gives null. Every caller turns
            // that null into an ApplicationException that names the setting or result involved.
            if (type == null)
            {
                return null;
            }
            else if (arrayType)
            {
                // Re-applies the array suffix that was removed earlier, so the element type found
                // above becomes a single-dimension array type.
                return type.MakeArrayType();
            }
            else
            {
                return type;
            }
        }


        #region TestPlanStructure object model
        /// <summary>
        /// Loads every provider's definitions and then validates feature flags. Each provider runs
        /// inside its own try, so an exception while parsing one provider is shown in a MessageBox
        /// and loading continues with the next provider.
        /// </summary>
        private TestPlanStructure()
        {
            testGroups = new Dictionary<TestGroupTypeName, TestGroupDefinition>();

            // Providers come from the TypeManager. Their order decides which provider's groups
            // exist when a later extension file or Include looks a group up.
            List<Common.TestPlanStructureProvider> testPlanStructureProviders = TypeManager.GetTypeManager().GetTestPlanStructureProviders();

            // An empty provider list is reported but does not stop construction. The result is a
            // catalogue with no test groups, and GetTestGroups then returns an empty array.
            if (testPlanStructureProviders.Count == 0)
            {
                string msg = "No measurement module definitions have been installed - please install the appropriate measurement suites";
                if (errorLogForm != null)
                {
                    errorLogForm.AddError(msg);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(msg);
                }
            }

            foreach (Common.TestPlanStructureProvider testPlanStructureProvider in testPlanStructureProviders)
            {
                try
                {
                    // The custom type and custom name are read from the provider's own type.
                    // TestGroupDefinition requires a custom name exactly when the custom type is
                    // not CustomType.None.
                    CustomType customType = AssemblyManager.GetAssemblyType(testPlanStructureProvider.GetType());
                    string customName = AssemblyManager.GetCustomName(testPlanStructureProvider.GetType());

                    // new Version throws on a product version string it cannot parse. The throw
                    // happens inside the try, so it goes to the per-provider MessageBox.
                    Version appVersion = new Version(System.Windows.Forms.Application.ProductVersion);
                    if (errorLogForm != null && appVersion.Major != 0 && appVersion < testPlanStructureProvider.MinGUIVersion)
                    {
                        errorLogForm.AddError(string.Format("Definitions for {0} measurement module require a minimum version of {1} V{2}", testPlanStructureProvider.Name, System.Windows.Forms.Application.ProductName, testPlanStructureProvider.MinGUIVersion), false);
                    }

                    // Loads the embedded definition first, so the provider's base groups exist
                    // before its extension file, which can only add to groups that are already
                    // present.
                    Stream stream = testPlanStructureProvider.EmbeddedTestPlanDefinition;
                    if (stream != null)
                    {
                        if (errorLogForm != null && testPlanStructureProvider.Name != null)
                        {
                            errorLogForm.AddError(string.Format("Loading definitions for {0} measurement module", testPlanStructureProvider.Name), suppressInitiaWarnings);
                        }
                        // Adds the provider's groups, tagged with its custom type and name, to
                        // testGroups. A duplicate key makes Dictionary.Add throw, and the catch
                        // below reports that exception.
                        AddTestPlanDefinition(stream, customType, customName);
                    }

                    string filename = testPlanStructureProvider.ExtensionTestPlanDefinitionFilename;
                    if (filename != null)
                    {
                        if (errorLogForm != null && testPlanStructureProvider.Name != null)
                        {
                            errorLogForm.AddError(string.Format("Loading extension definitions for {0} measurement module", testPlanStructureProvider.Name), suppressInitiaWarnings);
                        }
                        // Loads the extension file after the embedded definition. Each
                        // TestGroupDefinition in the file must name a group that is already
                        // loaded, or an ApplicationException reaches the catch below.
                        ExtendTestPlanDefinition(filename);
                    }
                }
                catch (Exception ex)
                {
                    // Reports the failure for this provider and goes on to the next one in the
                    // loop.
                    System.Windows.Forms.MessageBox.Show(string.Format("Error loading definitions for {0} measurement module: {1}.\r\n\r\nMeasurement module will be excluded from use.", testPlanStructureProvider.Name, ex.Message));
                }
            }

            // Check GUI features of each measurement module are supported
            Dictionary<TestGroupTypeName, TestGroupDefinition> testGroupsCopy = new Dictionary<TestGroupTypeName, TestGroupDefinition>(testGroups);    // create copy to avoid concurrent modification
            // Iterates over the snapshot so that testGroups.Remove inside the loop does not
            // invalidate the enumerator, which would throw InvalidOperationException.
            foreach (var testGroup in testGroupsCopy)
            {
                GUIFeatures requiredGUIFeatures = testGroup.Value.GUIFeatures;

                // Bits the group requires but the application does not support. For example,
                // required 0b0110 with supported 0b0011 gives 0b0110 & ~0b0011 = 0b0100, which is
                // one unsupported feature.
                int unsupportedFeatures = (int)requiredGUIFeatures & ~(int)SupportedGUIFeatures;
                if (unsupportedFeatures != 0)
                {
                    // Not all features are supported
                    string missingFeatures = "";

                    // Walks every bit position of an int. The shift moves 1 up to 0x80000000, and
                    // the next shift gives 0, which ends the loop after 32 iterations. Each set
                    // bit is cast back to the enum, and the names are joined with ", ".
                    for (int testbit = 1; testbit != 0; testbit = testbit << 1)
                    {
                        if ((unsupportedFeatures & testbit) != 0)
                        {
                            GUIFeatures unsupportedFeature = (GUIFeatures)testbit;
                            if (missingFeatures.Length != 0)
                            {
                                missingFeatures += ", ";
                            }
                            missingFeatures += unsupportedFeature.ToString();
                        }
                    }

                    System.Windows.Forms.MessageBox.Show(string.Format("ERROR: {0} measurement module requires GUI Feature(s): {1}.\r\n\r\nTo support this measurement module, please update PXI Maestro.\r\n\r\nMeasurement module will be excluded from use.", testGroup.Value.TestGroupName, missingFeatures));
                    // Removes the group from the live dictionary, not from the snapshot, and skips
                    // the module-feature checks for it.
                    testGroups.Remove(testGroup.Key);
                    continue;
                }

                // Check supported module features
                ModuleFeatures requiredModuleFeatures = testGroup.Value.ModuleFeatures;

                // Here the direction is reversed: the bits are the ones the application demands
                // (ErrorModuleFeatures) that the group does not declare in its moduleFeatures
                // attribute.
                unsupportedFeatures = (int)ErrorModuleFeatures & ~(int)requiredModuleFeatures;
                if (unsupportedFeatures != 0)
                {
                    // Not all features are supported
                    string missingFeatures = "";

                    for (int testbit = 1; testbit != 0; testbit = testbit << 1)
                    {
                        if ((unsupportedFeatures & testbit) != 0)
                        {
                            ModuleFeatures unsupportedFeature = (ModuleFeatures)testbit;
                            if (missingFeatures.Length != 0)
                            {
                                missingFeatures += ", ";
                            }
                            missingFeatures += unsupportedFeature.ToString();
                        }
                    }

                    System.Windows.Forms.MessageBox.Show(string.Format("ERROR: {0} measurement module does not implement {1}.\r\n\r\nTo support this measurement module, please update PXI Maestro.\r\n\r\nMeasurement module will be excluded from use.", testGroup.Value.TestGroupName, missingFeatures));
                    testGroups.Remove(testGroup.Key);
                    continue;
                }

                // Same test against the warning mask. A missing bit here keeps the group and only
                // produces a log entry, and the entry is written only when a log form has been
                // set.
                unsupportedFeatures = (int)WarningModuleFeatures & ~(int)requiredModuleFeatures;
                if (unsupportedFeatures != 0)
                {
                    // Not all features are supported
                    string missingFeatures = "";

                    for (int testbit = 1; testbit != 0; testbit = testbit << 1)
                    {
                        if ((unsupportedFeatures & testbit) != 0)
                        {
                            ModuleFeatures unsupportedFeature = (ModuleFeatures)testbit;
                            if (missingFeatures.Length != 0)
                            {
                                missingFeatures += ", ";
                            }
                            missingFeatures += unsupportedFeature.ToString();
                        }
                    }

                    if (errorLogForm != null)
                    {
                        errorLogForm.AddError(string.Format("WARNING: {0} measurement module does not implement {1}", testGroup.Value.TestGroupName, missingFeatures));
                    }
                }
            }
        }

        /// <summary>
        /// All loaded test groups, keyed by type name plus custom type and custom name. It is
        /// filled by AddTestPlanDefinition, extended in place, and pruned by the feature checks in
        /// the constructor.
        /// </summary>
        private Dictionary<TestGroupTypeName, TestGroupDefinition> testGroups;

        /// <summary>
        /// Parses one embedded definition stream into an XmlDocument and hands it to the document
        /// overload. The stream is not closed here.
        /// </summary>
        private void AddTestPlanDefinition(System.IO.Stream stream, CustomType customType, string customName)
        {
            XmlDocument document = new XmlDocument();
            // Clearing XmlResolver stops the loader from fetching external resources such as DTDs
            // or external entities while it reads the definition.
            document.XmlResolver = null;
            document.Load(stream);
            AddTestPlanDefinition(document, customType, customName);
        }

        /// <summary>
        /// Same parse as for the embedded stream, but from a file path, and it leads to the extend
        /// path, which changes existing groups instead of adding new ones.
        /// </summary>
        private void ExtendTestPlanDefinition(string filename)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(filename);
            ExtendTestPlanDefinition(document);
        }

        /// <summary>
        /// Only top-level TestPlanDefinition elements are handled. Other top-level nodes, such as
        /// the XML declaration or comments, are skipped.
        /// </summary>
        private void AddTestPlanDefinition(XmlDocument document, CustomType customType, string customName)
        {
            foreach (XmlNode testPlanDefinitionNode in document.ChildNodes)
            {
                if (testPlanDefinitionNode.Name == "TestPlanDefinition")
                {
                    AddTestPlanDefinition(testPlanDefinitionNode, customType, customName);
                }
            }
        }

        /// <summary>
        /// Processes children in document order. An Include therefore sees every group added by
        /// earlier TestGroupDefinition elements, including those earlier in this same document, but
        /// not groups that appear after it.
        /// </summary>
        private void AddTestPlanDefinition(XmlNode testPlanDefinitionNode, CustomType customType, string customName)
        {
            foreach (XmlNode node in testPlanDefinitionNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "TestGroupDefinition":
                        {
                            TestGroupDefinition testGroupDefinition = new TestGroupDefinition(node, customType, customName);
                            // Dictionary.Add throws ArgumentException when a group with an equal
                            // TestGroupTypeName is already present, so each group name may appear
                            // only once across all loaded providers.
                            testGroups.Add(testGroupDefinition.TestGroupName, testGroupDefinition);
                            break;
                        }
                    case "Include":
                        {
                            string filename = XmlHelper.GetAttributeString(node, "filename");
                            if (filename == null)
                            {
                                throw new ApplicationException("Missing filename attribute for Include tag");
                            }
                            // An Include is treated as an extension file: its TestGroupDefinition
                            // elements add settings and results to groups that are already loaded
                            // and cannot create new groups.
                            ExtendTestPlanDefinition(filename);
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors the add path: only top-level TestPlanDefinition elements are handed to the node
        /// overload.
        /// </summary>
        private void ExtendTestPlanDefinition(XmlDocument document)
        {
            foreach (XmlNode testPlanDefinitionNode in document.ChildNodes)
            {
                if (testPlanDefinitionNode.Name == "TestPlanDefinition")
                {
                    ExtendTestPlanDefinition(testPlanDefinitionNode);
                }
            }
        }

        /// <summary>
        /// Each TestGroupDefinition child names an existing group by its type attribute. Other
        /// child elements are ignored.
        /// </summary>
        private void ExtendTestPlanDefinition(XmlNode testPlanDefinitionNode)
        {
            foreach (XmlNode node in testPlanDefinitionNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "TestGroupDefinition":
                        {
                            string testGroupType = XmlHelper.GetAttributeString(node, "type");
                            if (testGroupType == null)
                            {
                                throw new ApplicationException("Missing type attribute for TestGroupDefinition");
                            }

                            // The lookup key uses CustomType.None and a null custom name. An
                            // extension therefore matches a group registered with those values, or
                            // any group whose obsolete type name equals the given type.
                            TestGroupDefinition testGroupDefinition = FindTestGroupDefinition(new TestGroupTypeName(testGroupType, CustomType.None, null));
                            if (testGroupDefinition == null)
                            {
                                throw new ApplicationException("Mismatched test group name");
                            }

                            // Appends the extension's settings and results to the group that was
                            // found and resolves only those new entries.
                            testGroupDefinition.ExtendTestGroupDefinition(node);
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Tries an exact key match first. If that fails and the requested name is not custom, it
        /// falls back to the first group whose obsoleteTypeName equals the requested type name. It
        /// returns null when neither matches.
        /// </summary>
        public TestGroupDefinition FindTestGroupDefinition(TestGroupTypeName testGroupName)
        {
            TestGroupDefinition testGroupDefinition;
            if (testGroups.TryGetValue(testGroupName, out testGroupDefinition))
            {
                return testGroupDefinition;
            }

            // The fallback scans the values in dictionary order, so when several groups carry the
            // same obsolete name, the first one enumerated is returned.
            foreach (TestGroupDefinition definition in testGroups.Values)
            {
                if (definition.ObsoleteTestGroupName == testGroupName.TypeName && testGroupName.CustomType == CustomType.None)
                {
                    return definition;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a new array on every call, so callers may change the array without touching the
        /// dictionary. The definitions inside it are the shared instances.
        /// </summary>
        public TestGroupDefinition[] GetTestGroups()
        {
            List<TestGroupDefinition> testGroupsToReturn = new List<TestGroupDefinition>();

            foreach (TestGroupDefinition testGroupDefinition in testGroups.Values)
            {
                testGroupsToReturn.Add(testGroupDefinition);
            }

            return testGroupsToReturn.ToArray();
        }

        /// <summary>
        /// One measurement module's group: its settings, one optional measurements enum section,
        /// and its results. Construction parses and resolves everything, and
        /// ExtendTestGroupDefinition can add more settings and results later.
        /// </summary>
        public class TestGroupDefinition
        {
            /// <summary>
            /// Throws ApplicationException when the type attribute is missing, when the custom name
            /// and custom type disagree, or when an element cannot be parsed or resolved. The
            /// exception goes to the per-provider catch in the TestPlanStructure constructor.
            /// </summary>
            public TestGroupDefinition(XmlNode testGroupDefinitionNode, CustomType customType, string customName)
            {
                typeName = XmlHelper.GetAttributeString(testGroupDefinitionNode, "type");
                if (typeName == null)
                {
                    throw new ApplicationException("Missing type attribute for TestGroupDefinition");
                }

                // The optional obsoleteTypeName is what FindTestGroupDefinition matches when the
                // exact key lookup fails.
                obsoleteTypeName = XmlHelper.GetAttributeString(testGroupDefinitionNode, "obsoleteTypeName");

                this.customName = customName;
                this.customType = customType;

                // Reads as (customName == null) != (customType == None). It throws when a custom
                // module has no name or a non-custom module has one. Null with None, or a name
                // with a custom type, passes.
                if (this.customName == null != (this.customType == CustomType.None))
                {
                    throw new ApplicationException("customName must be defined for a custom module");
                }

                testGroupName = new TestGroupTypeName(typeName, this.customType, this.customName);

                // Zero means no required GUI features, so a group without the attribute always
                // passes the GUI feature check.
                guiFeatures = 0;
                string guiFeaturesString = XmlHelper.GetAttributeString(testGroupDefinitionNode, "requiredGUIFeatures");
                if (guiFeaturesString != null)
                {
                    try
                    {
                        // Enum.Parse accepts a comma-separated list of flag names, or a number, so
                        // one attribute can declare several required features.
                        guiFeatures = (GUIFeatures)Enum.Parse(typeof(GUIFeatures), guiFeaturesString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal GUI features string: " + guiFeaturesString);
                    }
                }

                moduleFeatures = 0;
                string moduleFeaturesString = XmlHelper.GetAttributeString(testGroupDefinitionNode, "moduleFeatures");
                if (moduleFeaturesString != null)
                {
                    try
                    {
                        moduleFeatures = (ModuleFeatures)Enum.Parse(typeof(ModuleFeatures), moduleFeaturesString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal Module features string: " + moduleFeaturesString);
                    }
                }

                // First pass: only builds the objects. Nothing is resolved yet, so a setting may
                // name in replacedBy a setting that is declared further down.
                foreach (XmlNode node in testGroupDefinitionNode.ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "Setting":
                            settings.Add(new SettingDefinition(node, false));
                            break;
                        case "GUISetting":
                            settings.Add(new SettingDefinition(node, true));
                            break;
                        case "Measurements":
                            // At most one Measurements section is allowed per group; a second one
                            // throws.
                            if (measurements != null)
                            {
                                throw new ApplicationException("Duplicate Measurements section");
                            }
                            measurements = new MeasurementsDefinition(node);
                            break;
                        case "Result":
                            results.Add(new ResultDefinition(node));
                            break;
                        default:
                            break;
                    }
                }

                // Second pass: each setting resolves its type, indexes and default value, and
                // finds its replacedBy and relatedSettings entries among all of this group's
                // settings.
                foreach (SettingDefinition setting in settings)
                {
                    setting.ResolveTypes(settings);
                }

                // Measurements must be resolved before results, because a result matches its
                // measId against MeasurementID, which stays null until this call sets it.
                if (measurements != null)
                {
                    measurements.ResolveTypes();
                }

                foreach (ResultDefinition result in results)
                {
                    // When the group has no Measurements section, an empty list is passed, so a
                    // result's measId matches nothing and its MeasurementDefinition stays null.
                    result.ResolveTypes(measurements != null ? measurements.Measurements : new List<MeasurementDefinition>(), results);
                }
            }

            /// <summary>
            /// Adds extension settings and results to an existing group. The new items are kept in
            /// separate lists so that only they are resolved, and results that were resolved
            /// earlier are not registered with their measurement a second time.
            /// </summary>
            public void ExtendTestGroupDefinition(XmlNode testGroupDefinitionNode)
            {
                List<SettingDefinition> newSettings = new List<SettingDefinition>();
                List<ResultDefinition> newResults = new List<ResultDefinition>();

                foreach (XmlNode node in testGroupDefinitionNode.ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "Setting":
                            {
                                SettingDefinition newSetting = new SettingDefinition(node, false);
                                settings.Add(newSetting);
                                newSettings.Add(newSetting);
                                break;
                            }
                        case "GUISetting":
                            {
                                SettingDefinition newGUISetting = new SettingDefinition(node, true);
                                settings.Add(newGUISetting);
                                newSettings.Add(newGUISetting);
                                break;
                            }
                        case "Measurements":
                            // Extensions cannot replace or add to the measurements enum; a
                            // Measurements element makes the whole extension throw.
                            throw new ApplicationException("Extension Measurements section not supported");
                        case "Result":
                            {
                                ResultDefinition newResult = new ResultDefinition(node);
                                results.Add(newResult);
                                newResults.Add(newResult);
                                break;
                            }
                        default:
                            break;
                    }
                }

                foreach (SettingDefinition setting in newSettings)
                {
                    // New settings search only the settings added by this extension. A replacedBy
                    // or relatedSettings name that refers to a setting from the original
                    // definition is not found and throws.
                    setting.ResolveTypes(newSettings);
                }

                foreach (ResultDefinition result in newResults)
                {
                    // New results can refer to any result in the group, old or new, and to the
                    // group's original measurements.
                    result.ResolveTypes(measurements != null ? measurements.Measurements : new List<MeasurementDefinition>(), results);
                }
            }

            public TestGroupTypeName TestGroupName
            {
                get { return testGroupName; }
            }

            public string ObsoleteTestGroupName
            {
                get { return obsoleteTypeName; }
            }

            public List<SettingDefinition> Settings
            {
                get { return settings; }
            }

            public MeasurementsDefinition Measurements
            {
                get { return measurements; }
            }

            public List<ResultDefinition> Results
            {
                get { return results; }
            }

            public GUIFeatures GUIFeatures
            {
                get { return guiFeatures; }
            }

            public ModuleFeatures ModuleFeatures
            {
                get { return moduleFeatures; }
            }

            private string typeName;
            private string obsoleteTypeName;
            private List<SettingDefinition> settings = new List<SettingDefinition>();
            private MeasurementsDefinition measurements;
            private List<ResultDefinition> results = new List<ResultDefinition>();
            GUIFeatures guiFeatures;
            ModuleFeatures moduleFeatures;
            CustomType customType;
            string customName;
            TestGroupTypeName testGroupName;
        }

        /// <summary>
        /// An index dimension of a setting or result: its name, its display name, and a type name
        /// that is resolved later through ResolveType.
        /// </summary>
        public class IndexDefinition
        {
            public IndexDefinition(string indexName, string indexTypeName, string indexDisplayName)
            {
                this.indexName = indexName;
                this.indexTypeName = indexTypeName;
                this.indexDisplayName = indexDisplayName;

                // An absent name defaults to "index". The display name then defaults to the name,
                // so a definition with neither attribute shows "index".
                if (this.indexName == null)
                {
                    this.indexName = "index";
                }

                if (this.indexDisplayName == null)
                {
                    this.indexDisplayName = this.indexName;
                }
            }

            public string IndexName
            {
                get { return indexName; }
            }

            public string IndexDisplayName
            {
                get { return indexDisplayName; }
            }

            public Type IndexType
            {
                get { return indexType; }
            }

            /// <summary>
            /// Must be called before IndexType is read, since the type stays null until then. The
            /// setting or result name is used only in the error message.
            /// </summary>
            public void ResolveType(string settingName)
            {
                this.indexType = TestPlanStructure.ResolveType(indexTypeName);
                if (indexType == null)
                {
                    throw new ApplicationException(String.Format("Cannot resolve index type name {0} for setting {1}", indexTypeName, settingName));
                }
            }

            string indexName;
            string indexTypeName;
            string indexDisplayName;
            Type indexType;
        }

        /// <summary>
        /// One setting read from a Setting or GUISetting element. The constructor stores the
        /// attribute strings, and ResolveTypes turns them into types, a default value, links to
        /// other settings and allowed values.
        /// </summary>
        internal class SettingDefinition
        {
            /// <summary>
            /// Flags enum, so the usage attribute can give both names, for example "TestGroup,
            /// TestPoint", which parses to 0x3.
            /// </summary>
            [Flags]
            public enum Usage
            {
                TestGroup = 0x1,
                TestPoint = 0x2,
            }

            /// <summary>
            /// isGuiSetting records whether the element was a GUISetting rather than a Setting.
            /// Missing name or type attributes throw, and all other attributes are optional.
            /// </summary>
            public SettingDefinition(XmlNode settingDefinitionNode, bool isGuiSetting)
            {
                this.isGuiSetting = isGuiSetting;
                name = XmlHelper.GetAttributeString(settingDefinitionNode, "name");
                if (name == null)
                {
                    throw new ApplicationException("Missing name attribute for Setting definition");
                }

                // A newTypeName attribute takes precedence over typeName, so a definition can give
                // both and the newer one is used.
                typeName = XmlHelper.GetAttributeString(settingDefinitionNode, "newTypeName");
                if (typeName == null)
                {
                    typeName = XmlHelper.GetAttributeString(settingDefinitionNode, "typeName");
                    if (typeName == null)
                    {
                        throw new ApplicationException("Missing typeName attribute for Setting definition");
                    }
                }

                // Without a usage attribute the setting applies at test-group level only.
                string usageString = XmlHelper.GetAttributeString(settingDefinitionNode, "usage");
                if (usageString == null)
                {
                    usage = Usage.TestGroup;
                }
                else
                {
                    try
                    {
                        usage = (Usage)Enum.Parse(typeof(Usage), usageString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal usage string: " + usageString);
                    }
                }

                // displayUnits takes precedence over units. When neither is present the units are
                // Units.None, and a value Enum.Parse rejects throws.
                string unitsString = XmlHelper.GetAttributeString(settingDefinitionNode, "displayUnits");
                if (unitsString == null)
                {
                    unitsString = XmlHelper.GetAttributeString(settingDefinitionNode, "units");
                }

                if (unitsString == null)
                {
                    units = Units.None;
                }
                else
                {
                    try
                    {
                        units = (Units)Enum.Parse(typeof(Units), unitsString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal units string: " + unitsString);
                    }
                }

                // defaultMultiplier takes precedence over multiplier. When neither is given the
                // multiplier is Multiplier.Unity.
                string multiplierString = XmlHelper.GetAttributeString(settingDefinitionNode, "defaultMultiplier");
                if (multiplierString == null)
                {
                    multiplierString = XmlHelper.GetAttributeString(settingDefinitionNode, "multiplier");
                }

                if (multiplierString == null)
                {
                    multiplier = Multiplier.Unity;
                }
                else
                {
                    try
                    {
                        multiplier = (Multiplier)Enum.Parse(typeof(Multiplier), multiplierString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal multiplier string: " + multiplierString);
                    }
                }

                string suppressScalingString = XmlHelper.GetAttributeString(settingDefinitionNode, "suppressScaling");
                if (suppressScalingString != null)
                {
                    // Boolean attributes are true only for the exact lowercase "true". Any other
                    // value present, such as "True" or "1", gives false, and an absent attribute
                    // leaves the field initializer in place.
                    suppressScaling = (suppressScalingString == "true");
                }

                string obsoleteStr = XmlHelper.GetAttributeString(settingDefinitionNode, "obsoleteSetting");
                if (obsoleteStr != null)
                {
                    obsoleteSetting = (obsoleteStr == "true");
                }

                string ignoreSettingStr = XmlHelper.GetAttributeString(settingDefinitionNode, "ignoreSetting");
                if (ignoreSettingStr != null)
                {
                    ignoreSetting = (ignoreSettingStr == "true");
                }

                string ignoreParentSettingStr = XmlHelper.GetAttributeString(settingDefinitionNode, "ignoreParentSetting");
                if (ignoreParentSettingStr != null)
                {
                    ignoreParentSetting = (ignoreParentSettingStr == "true");
                }

                // Reads numbered index attributes starting at index0TypeName and stops at the
                // first missing number. For example, index0 and index2 without index1 yield only
                // one index.
                indexes = new List<IndexDefinition>();
                int indexNo = 0;
                while(true)
                {
                    string indexTypeName = XmlHelper.GetAttributeString(settingDefinitionNode, String.Format("index{0}TypeName", indexNo));
                    if (indexTypeName == null)
                    {
                        break;
                    }

                    string name = XmlHelper.GetAttributeString(settingDefinitionNode, String.Format("index{0}Name", indexNo));
                    string displayName = XmlHelper.GetAttributeString(settingDefinitionNode, String.Format("index{0}DisplayName", indexNo));

                    indexes.Add(new IndexDefinition(name, indexTypeName, displayName));
                    ++indexNo;
                }

                // The unnumbered indexTypeName form is read only when no numbered index was found,
                // so the two forms are not mixed.
                if (indexes.Count == 0)
                {
                    string indexTypeName = XmlHelper.GetAttributeString(settingDefinitionNode, "indexTypeName");
                    if (indexTypeName != null)
                    {
                        string name = XmlHelper.GetAttributeString(settingDefinitionNode, "indexName");
                        string displayName = XmlHelper.GetAttributeString(settingDefinitionNode, "indexDisplayName");
                        indexes.Add(new IndexDefinition(name, indexTypeName, displayName));
                    }
                }

                // An empty index list is stored as null. Indexes therefore returns null, not an
                // empty list, for a setting without indexes.
                if (indexes.Count == 0)
                {
                    indexes = null;
                }

                // These strings are kept unparsed here, because converting the default value and
                // the allowed values needs the resolved Type, and replacedBy needs the full list
                // of settings.
                defaultValueString = XmlHelper.GetAttributeString(settingDefinitionNode, "defaultValue");
                category = XmlHelper.GetAttributeString(settingDefinitionNode, "category");
                description = XmlHelper.GetAttributeString(settingDefinitionNode, "description");
                displayName = XmlHelper.GetAttributeString(settingDefinitionNode, "displayName");
                editorTypeName = XmlHelper.GetAttributeString(settingDefinitionNode, "editorTypeName");
                replacedByString = XmlHelper.GetAttributeString(settingDefinitionNode, "replacedBy");
                relatedSettingsString = XmlHelper.GetAttributeString(settingDefinitionNode, "relatedSettings");
                allowedValuesString = XmlHelper.GetAttributeString(settingDefinitionNode, "allowedValues");
                allowedValuesAreExclusiveString = XmlHelper.GetAttributeString(settingDefinitionNode, "allowedValuesAreExclusive");

                string logToResultWriterString = XmlHelper.GetAttributeString(settingDefinitionNode, "logToResultWriter");
                if(logToResultWriterString != null)
                {
                    logToResultWriter = (logToResultWriterString == "true");
                }

                string cloneRequiredString = XmlHelper.GetAttributeString(settingDefinitionNode, "cloneRequired");
                if (cloneRequiredString != null)
                {
                    cloneRequired = (cloneRequiredString == "true");
                }
            }

            /// <summary>
            /// Second-phase resolution. It must run after every setting in settings has been
            /// constructed, since names are looked up in that list, and before DefaultValue, Type
            /// or AllowedValues are read.
            /// </summary>
            public void ResolveTypes(List<SettingDefinition> settings)
            {
                this.type = ResolveType(typeName);
                if (type == null)
                {
                    throw new ApplicationException(String.Format("Cannot resolve type name {0} for setting {1}", typeName, this.name));
                }

                // Each index type is resolved as well; an index whose type is not found throws
                // with this setting's name.
                if (indexes != null)
                {
                    foreach (IndexDefinition index in indexes)
                    {
                        index.ResolveType(name);
                    }
                }

                // An editor type is optional; when given, it must resolve, or the setting fails to
                // load.
                if (editorTypeName != null)
                {
                    this.editorType = ResolveType(editorTypeName);
                    if (editorType == null)
                    {
                        throw new ApplicationException(String.Format("Cannot resolve editor type name {0} for setting {1}", editorTypeName, this.name));
                    }
                }

                if (defaultValueString != null)
                {
                    // The default value is converted with the setting's resolved type, which is
                    // why this step can only happen after type resolution.
                    defaultValue = TypeConversion.ConvertStringToType(defaultValueString, type);
                }

                if (replacedByString != null)
                {
                    // A comma-separated list of names. Each entry is trimmed and matched against
                    // Name, the first match wins, and any missing name throws. For example, "A, B"
                    // links to the settings named A and B in that order.
                    string[] splits = replacedByString.Split(',');
                    replacedBy = new List<SettingDefinition>();
                    foreach (string split in splits)
                    {
                        SettingDefinition found = null;
                        foreach (SettingDefinition setting in settings)
                        {
                            if (setting.Name == split.Trim())
                            {
                                found = setting;
                                break;
                            }
                        }

                        if (found == null)
                        {
                            throw new ApplicationException(String.Format("Failed to find replaced-by setting {0}", split));
                        }

                        replacedBy.Add(found);
                    }
                }

                if (relatedSettingsString != null)
                {
                    string[] splits = relatedSettingsString.Split(',');
                    relatedSettings = new List<SettingDefinition>();
                    foreach (string split in splits)
                    {
                        SettingDefinition found = null;
                        foreach (SettingDefinition setting in settings)
                        {
                            if (setting.Name == split.Trim())
                            {
                                found = setting;
                                break;
                            }
                        }

                        if (found == null)
                        {
                            throw new ApplicationException(String.Format("Failed to find related setting {0}", split));
                        }

                        relatedSettings.Add(found);
                    }
                }

                if (allowedValuesString != null)
                {
                    // This special token replaces the literal list with the names found in the
                    // registry at load time.
                    if (allowedValuesString.Trim() == "@ARB-File-Set-Registry-List")
                    {
                        allowedValues = GetArbFileRegistryList();
                    }
                    else
                    {
                        // Every entry is converted with the setting's type. The entries are passed
                        // as split, without trimming, so "1, 2" hands " 2" to the converter.
                        string[] splits = allowedValuesString.Split(',');
                        allowedValues = new List<object>();
                        foreach (string split in splits)
                        {
                            allowedValues.Add(TypeConversion.ConvertStringToType(split, type));
                        }
                    }
                }

                if (allowedValuesAreExclusiveString != null)
                {
                    // Present but not "true" gives false. Absent keeps the initializer true, so
                    // allowed values are exclusive by default.
                    allowedValuesAreExclusive = (allowedValuesAreExclusiveString == "true");
                }
            }

            /// <summary>
            /// Collects the names, not the data, of string-typed values under Software, then a
            /// vendor key, a product key and ArbFileSets in the local machine hive. A missing key
            /// at any level gives an empty list.
            /// </summary>
            private List<object> GetArbFileRegistryList()
            {
                List<object> allowedValues = new List<object>();

                RegistryKey softwareKey = null;
                RegistryKey companyKey = null;
                RegistryKey productKey = null;
                RegistryKey arbFileRegistryKey = null;
                try
                {
                    // Any exception while opening keys or reading values is swallowed by the empty
                    // catch. The method then returns whatever names were collected before the
                    // failure.
                    softwareKey = Registry.LocalMachine.OpenSubKey("Software");
                    if (softwareKey != null)
                    {
                        companyKey = softwareKey.OpenSubKey("Fenmenia");
                    }
                    if (companyKey != null)
                    {
                        productKey = companyKey.OpenSubKey("PXIMaestro");
                    }
                    if (productKey != null)
                    {
                        arbFileRegistryKey = productKey.OpenSubKey("ArbFileSets");
                    }
                    if (arbFileRegistryKey != null)
                    {
                        foreach (string name in arbFileRegistryKey.GetValueNames())
                        {
                            // Values of other kinds, such as DWORD or binary, are skipped, so only
                            // string-valued entries become allowed values.
                            if (arbFileRegistryKey.GetValueKind(name) == RegistryValueKind.String)
                            {
                                allowedValues.Add(name);
                            }
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    // Closes the opened keys in reverse order of opening. A null check protects
                    // each Close, since a missing parent leaves the keys below it unopened.
                    if (arbFileRegistryKey != null)
                    {
                        arbFileRegistryKey.Close();
                    }
                    if (productKey != null)
                    {
                        productKey.Close();
                    }
                    if (companyKey != null)
                    {
                        companyKey.Close();
                    }
                    if (softwareKey != null)
                    {
                        softwareKey.Close();
                    }
                }

                return allowedValues;
            }

            public bool IsGuiSetting
            {
                get { return isGuiSetting; }
            }

            public string Name
            {
                get { return name; }
            }

            public Type Type
            {
                get { return type; }
            }

            public List<IndexDefinition> Indexes
            {
                get { return indexes; }
            }

            public Usage SettingUsage
            {
                get { return usage; }
            }

            public object DefaultValue
            {
                get { return this.defaultValue; }
            }

            public string Category
            {
                get { return category; }
            }

            public string Description
            {
                get { return description; }
            }

            public string DisplayName
            {
                get { return displayName; }
            }

            public Type EditorType
            {
                get { return editorType; }
            }

            public bool ObsoleteSetting
            {
                get { return obsoleteSetting; }
            }

            public bool IgnoreSetting
            {
                get { return ignoreSetting; }
            }

            public bool IgnoreParentSetting
            {
                get { return ignoreParentSetting; }
            }

            public Units Units
            {
                get { return units; }
            }

            public Multiplier Multiplier
            {
                get { return multiplier; }
            }

            public bool SuppressScaling
            {
                get { return suppressScaling; }
            }

            public List<SettingDefinition> ReplacedBy
            {
                get { return replacedBy; }
            }

            public List<SettingDefinition> RelatedSettings
            {
                get { return relatedSettings; }
            }

            public bool LogToResultWriter
            {
                get { return logToResultWriter; }
            }

            public List<object> AllowedValues
            {
                get { return allowedValues; }
            }

            public bool AllowedValuesAreExclusive
            {
                get { return allowedValuesAreExclusive; }
            }

            public bool CloneRequired
            {
                get { return cloneRequired; }
            }

            private bool isGuiSetting;
            private string name;
            private string typeName;
            private string defaultValueString;
            private string category;
            private string description;
            private string displayName;
            private string editorTypeName;
            private string replacedByString;
            private string relatedSettingsString;
            private string allowedValuesString;
            private string allowedValuesAreExclusiveString;
            private Type type;
            private List<IndexDefinition> indexes;
            private Usage usage;
            private object defaultValue;
            private Type editorType;
            private List<SettingDefinition> replacedBy;
            private List<SettingDefinition> relatedSettings;
            private bool obsoleteSetting;
            private bool ignoreSetting;
            private bool ignoreParentSetting;
            private Units units;
            private Multiplier multiplier = Multiplier.Unity;
            private bool suppressScaling;
            private bool logToResultWriter;
            private List<object> allowedValues;
            private bool allowedValuesAreExclusive = true;
            private bool cloneRequired = true;
        }

        /// <summary>
        /// One ResultType child of a Measurement element. It holds a result type string that
        /// ResolveTypes parses into the afPt_ResultType_t enum.
        /// </summary>
        internal class ResultTypeDefinition
        {
            /// <summary>
            /// The owning measurement is passed in by MeasurementDefinition's constructor, so each
            /// result type can refer back to its measurement.
            /// </summary>
            public ResultTypeDefinition(XmlNode resultTypeDefintionNode, MeasurementDefinition measurementDefinition)
            {
                this.measurementDefinition = measurementDefinition;

                this.resultTypeString = XmlHelper.GetAttributeString(resultTypeDefintionNode, "resultType");
                if (this.resultTypeString == null)
                {
                    throw new ApplicationException("Missing resultType attribute for ResultType definition");
                }
            }

            /// <summary>
            /// Called from MeasurementDefinition.ResolveTypes. A name that Enum.Parse rejects
            /// throws, and the exception carries the original string.
            /// </summary>
            public void ResolveTypes()
            {
                try
                {
                    this.resultType = (afPt_ResultType_t)Enum.Parse(typeof(afPt_ResultType_t), resultTypeString);
                }
                catch
                {
                    throw new ApplicationException(String.Format("Cannot resolve result type for {0}", resultTypeString));
                }
            }

            public MeasurementDefinition MeasurementDefinition
            {
                get { return measurementDefinition; }
            }

            public afPt_ResultType_t ResultType
            {
                get { return resultType; }
            }

            private MeasurementDefinition measurementDefinition;
            private string resultTypeString;
            private afPt_ResultType_t resultType;
        }

        /// <summary>
        /// One Result element: display, axis, trace and unit options, plus name links to a
        /// measurement and to other results, which ResolveTypes turns into object references.
        /// </summary>
        internal class ResultDefinition
        {
            public ResultDefinition(XmlNode resultDefinitionNode)
            {
                this.measurementDefinition = null; // will be set when associated measurement is determined

                // The name attribute is required, because other results refer to this one by it
                // for master, reference, associated and pass-fail traces.
                resultName = XmlHelper.GetAttributeString(resultDefinitionNode, "name");
                if (resultName == null)
                {
                    throw new ApplicationException("Missing resultName attribute for Result definition");
                }

                displayName = XmlHelper.GetAttributeString(resultDefinitionNode, "displayName");
                // measId stays a string until ResolveTypes compares it with each measurement's
                // resolved enum value.
                measIdString = XmlHelper.GetAttributeString(resultDefinitionNode, "measId");

                string limitCheckString = XmlHelper.GetAttributeString(resultDefinitionNode, "limitCheck");
                if (limitCheckString != null)
                {
                    limitCheck = (limitCheckString == "true");
                }

                string isTraceString = XmlHelper.GetAttributeString(resultDefinitionNode, "isTrace");
                if (isTraceString != null)
                {
                    isTrace = (isTraceString == "true");
                }

                string suppressDisplayString = XmlHelper.GetAttributeString(resultDefinitionNode, "suppressDisplay");
                if (suppressDisplayString != null)
                {
                    suppressDisplay = (suppressDisplayString == "true");
                }

                xAxisName = XmlHelper.GetAttributeString(resultDefinitionNode, "xAxis");
                yAxisName = XmlHelper.GetAttributeString(resultDefinitionNode, "yAxis");

                // The same preference as for settings: display-prefixed or default-prefixed
                // attributes win over the plain ones, here for the value, the X axis and the Y
                // axis alike.
                string unitsString = XmlHelper.GetAttributeString(resultDefinitionNode, "displayUnits");
                if (unitsString == null)
                {
                    unitsString = XmlHelper.GetAttributeString(resultDefinitionNode, "units");
                }

                if (unitsString == null)
                {
                    units = Units.None;
                }
                else
                {
                    try
                    {
                        units = (Units)Enum.Parse(typeof(Units), unitsString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal units");
                    }
                }

                unitsString = XmlHelper.GetAttributeString(resultDefinitionNode, "xDisplayUnits");
                if (unitsString == null)
                {
                    unitsString = XmlHelper.GetAttributeString(resultDefinitionNode, "xUnits");
                }

                if (unitsString == null)
                {
                    xAxisUnits = Units.None;
                }
                else
                {
                    try
                    {
                        xAxisUnits = (Units)Enum.Parse(typeof(Units), unitsString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal X Axis units");
                    }
                }

                unitsString = XmlHelper.GetAttributeString(resultDefinitionNode, "yDisplayUnits");
                if (unitsString == null)
                {
                    unitsString = XmlHelper.GetAttributeString(resultDefinitionNode, "yUnits");
                }

                if (unitsString == null)
                {
                    yAxisUnits = Units.None;
                }
                else
                {
                    try
                    {
                        yAxisUnits = (Units)Enum.Parse(typeof(Units), unitsString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal Y Axis units");
                    }
                }

                string traceStyleString = XmlHelper.GetAttributeString(resultDefinitionNode, "traceDisplayStyle");
                if (traceStyleString == null)
                {
                    traceStyleString = XmlHelper.GetAttributeString(resultDefinitionNode, "traceStyle");
                }

                // The default style depends on isTrace, so isTrace must already be parsed above:
                // traces default to ConnectingLines and other results to Points.
                if (traceStyleString == null)
                {
                    if (isTrace)
                    {
                        traceStyle = TraceStyle.ConnectingLines;
                    }
                    else
                    {
                        traceStyle = TraceStyle.Points;
                    }
                }
                else
                {
                    try
                    {
                        traceStyle = (TraceStyle)Enum.Parse(typeof(TraceStyle), traceStyleString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal Trace Style");
                    }
                }

                string multiplierString = XmlHelper.GetAttributeString(resultDefinitionNode, "defaultMultiplier");
                if (multiplierString == null)
                {
                    multiplierString = XmlHelper.GetAttributeString(resultDefinitionNode, "multiplier");
                }

                if (multiplierString == null)
                {
                    multiplier = Multiplier.Unity;
                }
                else
                {
                    try
                    {
                        multiplier = (Multiplier)Enum.Parse(typeof(Multiplier), multiplierString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal multiplier string");
                    }
                }

                multiplierString = XmlHelper.GetAttributeString(resultDefinitionNode, "xDefaultMultiplier");
                if (multiplierString == null)
                {
                    multiplierString = XmlHelper.GetAttributeString(resultDefinitionNode, "xMultiplier");
                }

                if (multiplierString == null)
                {
                    xAxisMultiplier = Multiplier.Unity;
                }
                else
                {
                    try
                    {
                        xAxisMultiplier = (Multiplier)Enum.Parse(typeof(Multiplier), multiplierString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal X Axis multiplier");
                    }
                }

                multiplierString = XmlHelper.GetAttributeString(resultDefinitionNode, "yDefaultMultiplier");
                if (multiplierString == null)
                {
                    multiplierString = XmlHelper.GetAttributeString(resultDefinitionNode, "yMultiplier");
                }

                if (multiplierString == null)
                {
                    yAxisMultiplier = Multiplier.Unity;
                }
                else
                {
                    try
                    {
                        yAxisMultiplier = (Multiplier)Enum.Parse(typeof(Multiplier), multiplierString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal Y Axis multiplier");
                    }
                }

                string suppressScalingString = XmlHelper.GetAttributeString(resultDefinitionNode, "suppressScaling");
                if (suppressScalingString != null)
                {
                    suppressScaling = (suppressScalingString == "true");
                }

                // newResultType is preferred over resultType. The string is not checked here;
                // ResolveTypes resolves it as a type name and throws if it cannot be resolved.
                resultTypeString = XmlHelper.GetAttributeString(resultDefinitionNode, "newResultType");
                if (resultTypeString == null)
                {
                    resultTypeString = XmlHelper.GetAttributeString(resultDefinitionNode, "resultType");
                }

                // Same numbered-then-unnumbered index reading as in SettingDefinition, including
                // the rule that an empty list becomes null.
                indexes = new List<IndexDefinition>();
                int indexNo = 0;
                while (true)
                {
                    string indexTypeName = XmlHelper.GetAttributeString(resultDefinitionNode, String.Format("index{0}TypeName", indexNo));
                    if (indexTypeName == null)
                    {
                        break;
                    }

                    string name = XmlHelper.GetAttributeString(resultDefinitionNode, String.Format("index{0}Name", indexNo));
                    string displayName = XmlHelper.GetAttributeString(resultDefinitionNode, String.Format("index{0}DisplayName", indexNo));

                    indexes.Add(new IndexDefinition(name, indexTypeName, displayName));
                    ++indexNo;
                }

                if (indexes.Count == 0)
                {
                    string indexTypeName = XmlHelper.GetAttributeString(resultDefinitionNode, "indexTypeName");
                    if (indexTypeName != null)
                    {
                        string name = XmlHelper.GetAttributeString(resultDefinitionNode, "indexName");
                        string displayName = XmlHelper.GetAttributeString(resultDefinitionNode, "indexDisplayName");
                        indexes.Add(new IndexDefinition(name, indexTypeName, displayName));
                    }
                }

                if (indexes.Count == 0)
                {
                    indexes = null;
                }

                // Trace link names are kept as strings here and resolved against the group's
                // result list in ResolveTypes.
                guiMasterTraceName = XmlHelper.GetAttributeString(resultDefinitionNode, "masterTraceName");
                guiReferenceTraceName = XmlHelper.GetAttributeString(resultDefinitionNode, "referenceTraceName");
                guiAssociatedTraceNames = XmlHelper.GetAttributeString(resultDefinitionNode, "associatedTraceNames");
                guiPassFailTraceName = XmlHelper.GetAttributeString(resultDefinitionNode, "passFailTraceName");

                string traceOptionsString = XmlHelper.GetAttributeString(resultDefinitionNode, "traceDisplayOptions");
                if (traceOptionsString == null)
                {
                    traceOptionsString = XmlHelper.GetAttributeString(resultDefinitionNode, "traceOptions");
                }

                if (traceOptionsString == null)
                {
                    traceOptions = TraceOptions.None;
                }
                else
                {
                    try
                    {
                        traceOptions = (TraceOptions)Enum.Parse(typeof(TraceOptions), traceOptionsString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal trace options");
                    }
                }

                string referenceIndexString = XmlHelper.GetAttributeString(resultDefinitionNode, "referenceIndex");
                if (referenceIndexString != null)
                {
                    // TryParse writes 0 to referenceIndex when it fails, but the throw that
                    // follows stops the load anyway. Without the attribute the value stays -1.
                    if (!Int32.TryParse(referenceIndexString, out this.referenceIndex))
                    {
                        throw new ApplicationException("Illegal trace reference index");
                    }
                }

                string adjustmentModeString = XmlHelper.GetAttributeString(resultDefinitionNode, "traceDisplayAdjustmentMode");
                if (adjustmentModeString == null)
                {
                    adjustmentModeString = XmlHelper.GetAttributeString(resultDefinitionNode, "traceAdjustmentMode");
                }

                // The constructor always assigns this field, so without the attribute the mode is
                // ReferenceIndex and not the DisplayCentre initializer.
                if (adjustmentModeString == null)
                {
                    traceAdjustmentMode = TraceAdjustmentMode.ReferenceIndex;
                }
                else
                {
                    try
                    {
                        traceAdjustmentMode = (TraceAdjustmentMode)Enum.Parse(typeof(TraceAdjustmentMode), adjustmentModeString);
                    }
                    catch
                    {
                        throw new ApplicationException("Illegal trace adjustment mode");
                    }
                }
            }

            /// <summary>
            /// Second phase for a result. It needs the group's resolved measurements and its
            /// complete result list, so it runs after every result has been constructed.
            /// </summary>
            public void ResolveTypes(List<MeasurementDefinition> measurementDefinitions, List<ResultDefinition> resultDefinitions)
            {
                this.resultType = TestPlanStructure.ResolveType(this.resultTypeString);
                if (resultType == null)
                {
                    throw new ApplicationException(String.Format("Cannot resolve type name {0} for result {1}", this.resultTypeString, this.resultName));
                }

                if (indexes != null)
                {
                    foreach (IndexDefinition index in indexes)
                    {
                        index.ResolveType(resultName);
                    }
                }

                // resolve measurement
                if (measIdString != null)
                {
                    // The first measurement whose enum value, converted to a string, equals measId
                    // is linked. For example, measId "Power" matches an id that prints as "Power".
                    // With no match, MeasurementDefinition stays null.
                    foreach (MeasurementDefinition md in measurementDefinitions)
                    {
                        if (md.MeasurementID != null && md.MeasurementID.ToString() == measIdString)
                        {
                            measurementDefinition = md;
                            // Registers this result with the measurement. When limitCheck is set,
                            // it becomes the measurement's LimitCheckResult, and a later
                            // limit-checked result replaces it.
                            md.AddAssociatedResult(this, limitCheck);
                            break;
                        }
                    }
                }

                // resolve master trace result
                this.masterTraceResultDefinition = null;
                if (guiMasterTraceName != null)
                {
                    foreach (ResultDefinition resultDefinition in resultDefinitions)
                    {
                        if (resultDefinition.ResultName == guiMasterTraceName)
                        {
                            masterTraceResultDefinition = resultDefinition;
                            break;
                        }
                    }
                }
                // A missing or unmatched master trace name makes the result its own master, so
                // MasterTraceResultDefinition is never null after resolution.
                if (masterTraceResultDefinition == null)
                {
                    masterTraceResultDefinition = this;
                }

                // resolve reference trace results
                if (guiReferenceTraceName != null)
                {
                    // Names that match no result are skipped without an error, so the list can be
                    // shorter than the attribute or empty. It stays null when the attribute is
                    // absent.
                    referenceTraceResultDefinitions = new List<ResultDefinition>();
                    string[] splits = guiReferenceTraceName.Split(',');
                    foreach (string split in splits)
                    {
                        foreach (ResultDefinition resultDefinition in resultDefinitions)
                        {
                            if (resultDefinition.ResultName == split.Trim())
                            {
                                referenceTraceResultDefinitions.Add(resultDefinition);
                                break;
                            }
                        }
                    }
                }

                // resolve associated trace results
                if (guiAssociatedTraceNames != null)
                {
                    // Same matching as for reference traces: trimmed names, the first match per
                    // name, and unmatched names dropped without an error.
                    associatedTraceResultDefinitions = new List<ResultDefinition>();
                    string[] splits = guiAssociatedTraceNames.Split(',');
                    foreach (string split in splits)
                    {
                        foreach (ResultDefinition resultDefinition in resultDefinitions)
                        {
                            if (resultDefinition.ResultName == split.Trim())
                            {
                                associatedTraceResultDefinitions.Add(resultDefinition);
                                break;
                            }
                        }
                    }
                }

                // resolve pass-fail trace result
                passFailTraceResultDefinition = null;
                // Stays null when the attribute is absent or names no result in the list.
                if (guiPassFailTraceName != null)
                {
                    foreach (ResultDefinition resultDefinition in resultDefinitions)
                    {
                        if (resultDefinition.ResultName == guiPassFailTraceName)
                        {
                            passFailTraceResultDefinition = resultDefinition;
                            break;
                        }
                    }
                }
            }

            public string ResultName
            {
                get { return resultName; }
            }

            public string DisplayName
            {
                get { return displayName; }
            }

            public Type Type
            {
                get { return resultType; }
            }

            public List<IndexDefinition> Indexes
            {
                get { return indexes; }
            }

            public MeasurementDefinition MeasurementDefinition
            {
                get { return measurementDefinition; }
            }

            public bool IsTrace
            {
                get { return isTrace; }
            }

            public TraceStyle TraceStyle
            {
                get { return traceStyle; }
            }

            public string XAxisName
            {
                get { return xAxisName; }
            }

            public string YAxisName
            {
                get { return yAxisName; }
            }

            public Units XAxisUnits
            {
                get { return xAxisUnits; }
            }

            public Multiplier XAxisMultiplier
            {
                get { return xAxisMultiplier; }
            }

            public Units YAxisUnits
            {
                get { return yAxisUnits; }
            }

            public Multiplier YAxisMultiplier
            {
                get { return yAxisMultiplier; }
            }

            public ResultDefinition MasterTraceResultDefinition
            {
                get { return masterTraceResultDefinition; }
            }

            public List<ResultDefinition> ReferenceTraceResultDefinitions
            {
                get { return referenceTraceResultDefinitions; }
            }

            public List<ResultDefinition> AssociatedTraceResultDefinitions
            {
                get { return associatedTraceResultDefinitions; }
            }

            public ResultDefinition PassFailTraceResultDefinition
            {
                get { return passFailTraceResultDefinition; }
            }

            public TraceOptions TraceOptions
            {
                get { return traceOptions; }
            }

            public bool SuppressDisplay
            {
                get { return suppressDisplay; }
            }

            public bool LimitCheck
            {
                get { return limitCheck; }
            }

            public Units Units
            {
                get { return units; }
            }

            public Multiplier Multiplier
            {
                get { return multiplier; }
            }

            public bool SuppressScaling
            {
                get { return suppressScaling; }
            }

            public int ReferenceIndex
            {
                get { return this.referenceIndex; }
            }

            public TraceAdjustmentMode TraceAdjustmentMode
            {
                get { return this.traceAdjustmentMode; }
            }

            private string resultName;
            private string displayName;
            private string measIdString;
            private string resultTypeString;
            private bool limitCheck;
            private bool isTrace;
            private bool suppressDisplay;
            private string xAxisName;
            private string yAxisName;
            private string guiMasterTraceName;
            private string guiReferenceTraceName;
            private string guiAssociatedTraceNames;
            private string guiPassFailTraceName;
            private Type resultType;
            private List<IndexDefinition> indexes;
            private MeasurementDefinition measurementDefinition;
            private Units units;
            private Multiplier multiplier = Multiplier.Unity;
            private TraceStyle traceStyle;
            private Units xAxisUnits;
            private Multiplier xAxisMultiplier = Multiplier.Unity;            
            private Units yAxisUnits;
            private Multiplier yAxisMultiplier = Multiplier.Unity;
            private bool suppressScaling;
            private TraceOptions traceOptions;
            /// <summary>
            /// -1 means no reference index was given.
            /// </summary>
            private int referenceIndex = -1;
            private TraceAdjustmentMode traceAdjustmentMode = TraceAdjustmentMode.DisplayCentre;
            private ResultDefinition masterTraceResultDefinition;
            private List<ResultDefinition> referenceTraceResultDefinitions;
            private List<ResultDefinition> associatedTraceResultDefinitions;
            private ResultDefinition passFailTraceResultDefinition;
        }

        /// <summary>
        /// One Measurement element. Its id names a value of the group's measurements enum and its
        /// default names an afPt_ResultType_t value. Both are parsed only in ResolveTypes, once the
        /// enum type is known.
        /// </summary>
        internal class MeasurementDefinition
        {
            public MeasurementDefinition(XmlNode measurementDefinitionNode)
            {
                idString = XmlHelper.GetAttributeString(measurementDefinitionNode, "id");
                if (idString == null)
                {
                    throw new ApplicationException("Missing id attribute for Measurement definition");
                }

                obsoleteIdString = XmlHelper.GetAttributeString(measurementDefinitionNode, "obsoleteName");

                string obsoleteLimitCheckString = XmlHelper.GetAttributeString(measurementDefinitionNode, "obsoleteLimitCheck");
                if (obsoleteLimitCheckString != null)
                {
                    obsoleteLimitCheck = (obsoleteLimitCheckString == "true");
                }

                // The default attribute is required. Its name is resolved into DefaultResultType
                // later.
                defaultName = XmlHelper.GetAttributeString(measurementDefinitionNode, "default");
                if (defaultName == null)
                {
                    throw new ApplicationException("Missing default attribute for Measurement definition");
                }

                displayName = XmlHelper.GetAttributeString(measurementDefinitionNode, "displayName");

                // Each ResultType child is given this measurement as its owner. Other children are
                // ignored.
                foreach (XmlNode node in measurementDefinitionNode.ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "ResultType":
                            resultTypes.Add(new ResultTypeDefinition(node, this));
                            break;
                        default:
                            break;
                    }
                }
            }

            /// <summary>
            /// Called by MeasurementsDefinition.ResolveTypes with the resolved enum type. Until
            /// then MeasurementID is null, and ResultDefinition's measId matching skips this
            /// measurement.
            /// </summary>
            public void ResolveTypes(Type enumType)
            {
                try
                {
                    this.id = Enum.Parse(enumType, this.idString);
                }
                catch
                {
                    throw new ApplicationException(String.Format("Cannot resolve measurement id {0} in {1} enum", idString, enumType));
                }

                try
                {
                    // The default is parsed in afPt_ResultType_t, not in enumType.
                    this.defaultResultType = (afPt_ResultType_t)Enum.Parse(typeof(afPt_ResultType_t), this.defaultName);
                }
                catch
                {
                    throw new ApplicationException(String.Format("Cannot resolve default value for {0} in {1} enum", defaultName, enumType));
                }

                foreach (ResultTypeDefinition rt in resultTypes)
                {
                    rt.ResolveTypes();
                }
            }

            /// <summary>
            /// Results are added in the order their ResolveTypes calls run. A result can be added
            /// twice if it is resolved twice, which is why ExtendTestGroupDefinition resolves only
            /// the new results.
            /// </summary>
            public void AddAssociatedResult(ResultDefinition result, bool limitCheck)
            {
                associatedResults.Add(result);
                if (limitCheck)
                {
                    limitCheckResult = result;
                }
            }

            public object MeasurementID
            {
                get { return id; }
            }

            public string ObsoleteName
            {
                get { return this.obsoleteIdString; }
            }

            public bool ObsoleteLimitCheck
            {
                get { return this.obsoleteLimitCheck; }
            }

            public afPt_ResultType_t DefaultResultType
            {
                get { return defaultResultType; }
            }

            public List<ResultTypeDefinition> ResultTypes
            {
                get { return resultTypes; }
            }

            /// <summary>
            /// Falls back to a display string built from the id when no displayName attribute was
            /// given. Before ResolveTypes the id is still null.
            /// </summary>
            public string DisplayName
            {
                get
                {
                    if (displayName != null)
                    {
                        return displayName;
                    }
                    else
                    {
                        return TypeConversion.ConvertTypeToDisplayString(id);
                    }
                }
            }

            public List<ResultDefinition> AssociatedResults
            {
                get { return associatedResults; }
            }

            public ResultDefinition LimitCheckResult
            {
                get { return limitCheckResult; }
            }

            private string idString;
            private string obsoleteIdString;
            private bool obsoleteLimitCheck;
            private string defaultName;
            private string displayName;
            private List<ResultDefinition> associatedResults = new List<ResultDefinition>();
            private ResultDefinition limitCheckResult;
            private object id;
            private afPt_ResultType_t defaultResultType;
            private List<ResultTypeDefinition> resultTypes = new List<ResultTypeDefinition>();
        }

        /// <summary>
        /// The Measurements section: the enum type that lists a group's measurements, the name of
        /// its "all measurements" value, and the measurement entries.
        /// </summary>
        public class MeasurementsDefinition
        {
            public MeasurementsDefinition(XmlNode measurementsDefinitionNode)
            {
                typeName = XmlHelper.GetAttributeString(measurementsDefinitionNode, "typeName");
                if (typeName == null)
                {
                    throw new ApplicationException("Missing typeName attribute in Measurements definition");
                }

                // The all attribute is required, and it is parsed as a value of the enum in
                // ResolveTypes.
                allName = XmlHelper.GetAttributeString(measurementsDefinitionNode, "all");
                if (allName == null)
                {
                    throw new ApplicationException("Missing all attribute in Measurements definition");
                }

                obsoleteAllName = XmlHelper.GetAttributeString(measurementsDefinitionNode, "obsoleteAll");

                foreach (XmlNode node in measurementsDefinitionNode.ChildNodes)
                {
                    switch(node.Name)
                    {
                        case "Measurement":
                            measurements.Add(new MeasurementDefinition(node));
                            break;

                        default:
                            break;
                    }
                }
            }

            public void ResolveTypes()
            {
                this.type = ResolveType(this.typeName); // can't use the Type.GetType since we want to search library types
                if (this.type == null)
                {
                    throw new ApplicationException(String.Format("Cannot resolve type name {0} for measurements enum", this.typeName));
                }

                // The all-measurements name must be a value of the resolved enum, or the group
                // fails to load.
                try
                {
                    this.allValue = Enum.Parse(type, this.allName);
                }
                catch
                {
                    throw new ApplicationException(String.Format("Cannot resolve value for {0} in {1} enum", this.allName, this.typeName));
                }

                // Each measurement parses its id against the same enum type, so ids must be names
                // of that enum.
                foreach (MeasurementDefinition measurement in measurements)
                {
                    measurement.ResolveTypes(this.type);
                }

                // Takes the Prefix of the first PrefixAttribute found on the enum type. Without
                // one, EnumPrefix stays null.
                object[] attributes = type.GetCustomAttributes(true);
                foreach (object attribute in attributes)
                {
                    PrefixAttribute prefixAttribute = attribute as PrefixAttribute;
                    if (prefixAttribute != null)
                    {
                        this.enumPrefix = prefixAttribute.Prefix;
                        break;
                    }
                }
            }

            public List<MeasurementDefinition> Measurements
            {
                get { return measurements; }
            }

            public object AllMeasurementsValue
            {
                get { return allValue; }
            }

            public bool IsAllMeasurementsString(string str)
            {
                // Case-insensitive match against the current or the obsolete all-measurements
                // name. For example, "ALL" matches "All". String.Compare with a null
                // obsoleteAllName returns nonzero, so that branch never matches.
                return (str != null && (String.Compare(str, allName, true) == 0 || String.Compare(str, obsoleteAllName, true) == 0));
            }

            public string EnumPrefix
            {
                get { return this.enumPrefix; }
            }

            private string typeName;
            private Type type;
            private string allName;
            private string obsoleteAllName;
            private object allValue;
            private string enumPrefix;
            private List<MeasurementDefinition> measurements = new List<MeasurementDefinition>();
        }
        #endregion
    }
}
