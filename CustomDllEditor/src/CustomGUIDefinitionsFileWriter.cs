/*
 * Turns a CustomMeasModuleXML description of a custom measurement module into a compiled GUI
 * definitions DLL. CompileAssembly writes three temporary files: an XML test-plan structure built
 * by WriteTestPlanStructure, a C# file of assembly attributes from WriteAssemblyInfo, and a C#
 * file of generated enums and structs from WriteDefinitions. It then compiles the two C# files
 * with the CodeDom C# provider and embeds the XML as a resource. The XML names generated types by
 * full name through CustomNamespaceName and IndexedTypeName, so both outputs must agree on
 * namespace, enum member and struct names. TypeConverter maps the module's type enum to the CLR
 * type names used in both outputs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using Fenmenia.PXI.Maestro.UI.Common;

namespace CustomDllEditor
{
	/// <summary>
	/// Every member is static, so there is no instance state; the only shared field is the
	/// read-only identifier-cleaning Regex.
	/// </summary>
	public class CustomGUIDefinitionsFileWriter
	{
		#region Consts and Statics

		/// <summary>
		/// Root namespace for generated code; each module's types go into CustomNamespace plus "."
		/// plus the module name, both in WriteDefinitions and in the type names CustomNamespaceName
		/// builds for the XML.
		/// </summary>
		const string CustomNamespace = "Fenmenia.PXI.Maestro.UI.Custom";
		/// <summary>
		/// Name of the generated measurement enum; the XML Measurements element refers to it by
		/// full name.
		/// </summary>
		const string MeasIdEnum = "afPtCustom_MeasId_t";
		const string MeasIdEnumValueBasePrefix = "afPtCustom_mi";
		/// <summary>
		/// Each measurement enum member and XML measurement id is this prefix plus the measurement
		/// Id, so Id 3 gives "afPtCustom_miMeas3" with value 3.
		/// </summary>
		const string MeasIdEnumValuePrefix = "afPtCustom_miMeas";
		/// <summary>
		/// Member written with value -1 and used as the XML "all" value; its base prefix also goes
		/// into the enum's Prefix attribute.
		/// </summary>
		const string MeasIdEnumValueAll = MeasIdEnumValueBasePrefix + "All";

		/// <summary>
		/// Both UI assemblies are located with GetAssemblyPath and passed to the compiler as
		/// references.
		/// </summary>
		const string MeasUIFileName = "Fenmenia.PXI.Maestro.UI.Meas.dll";
		const string CommonUIFileName = "Fenmenia.PXI.Maestro.UI.Common.dll";

		/// <summary>
		/// Matches each character outside letters, digits and underscore; Replace with "" strips
		/// them to form identifiers.
		/// </summary>
		static Regex InvalidVarNameChars = new Regex("[^a-zA-Z0-9_]");

		#endregion

		/// <summary>
		/// Looks first beside the entry assembly, then in the current working directory, and
		/// returns the first combined path that exists. If neither folder holds the file, it throws
		/// ApplicationException.
		/// </summary>
		public static string GetAssemblyPath(string filename)
		{
			string folder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
			string result = Path.Combine(folder, filename);
			if (!File.Exists(result))
			{
				folder = Environment.CurrentDirectory;
				result = Path.Combine(folder, filename);
				if (!File.Exists(result))
				{
					throw new ApplicationException(String.Format("Can not find referenceded assembly {0} in application folder or working directory", filename));
				}
			}
			return result;
		}

		/// <summary>
		/// Order matters: the temporary files must be written before compiling, and compilation
		/// errors are thrown before the temp files are deleted. Output goes to destinationFile as a
		/// DLL on disk.
		/// </summary>
		public static void CompileAssembly(CustomMeasModuleXML xml, string destinationFile)
		{
			String currentAssemblyFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

			String measUIAssemblyFilename = GetAssemblyPath(MeasUIFileName);
			String commonUIAssemblyFilename = GetAssemblyPath(CommonUIFileName);

			// The suffixes give each path the extension its consumer expects: ".xml" for the
			// resource and "Info.cs"/"Defs.cs" for the compiler.
			string xmlTempFile = Path.GetTempFileName() + ".xml";
			string infoTempFile = Path.GetTempFileName() + "Info.cs";
			string defsTempFile = Path.GetTempFileName() + "Defs.cs";

			try
			{
				using (FileStream stream = new FileStream(xmlTempFile, FileMode.OpenOrCreate))
				{
					WriteTestPlanStructure(stream, xml);
				}

				using (TextWriter writer = new StreamWriter(infoTempFile, false))
				{
					WriteAssemblyInfo(writer, xml);
				}

				using (TextWriter writer = new StreamWriter(defsTempFile, false))
				{
					// Only the bare XML file name, not its path, is written into the generated
					// TestPlanProvider constructor; the same file is embedded as a resource below.
					WriteDefinitions(writer, xml, Path.GetFileName(xmlTempFile));
				}
			}
			catch (Exception e)
			{
				// Any failure while writing the three files is rethrown with the original
				// exception kept as the inner exception.
				throw new ApplicationException("Error encountered while creating temporary files", e);
			}

			String guiAssemblyPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);

			String[] filesToCompile = new String[] { infoTempFile, defsTempFile };

			CompilerParameters parameters = new CompilerParameters();
			parameters.GenerateExecutable = false;
			parameters.GenerateInMemory = false;
			// Warnings are reported at level 4 but do not fail the build by themselves. cr.Errors
			// also holds warnings, though, so any warning still reaches the error branch below.
			parameters.WarningLevel = 4;
			parameters.TreatWarningsAsErrors = false;
			parameters.OutputAssembly = destinationFile;
			// The two located UI assemblies plus framework assemblies supply the types that the
			// generated usings and base classes need.
			parameters.ReferencedAssemblies.Add(commonUIAssemblyFilename);
			parameters.ReferencedAssemblies.Add(measUIAssemblyFilename);
			parameters.ReferencedAssemblies.Add("System.dll");
			parameters.ReferencedAssemblies.Add("System.Data.dll");
			parameters.ReferencedAssemblies.Add("System.Drawing.dll");
			parameters.ReferencedAssemblies.Add("System.Xml.dll");
			// The XML structure file becomes a resource inside the output DLL.
			parameters.EmbeddedResources.Add(xmlTempFile);

			CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp");
			CompilerResults cr = provider.CompileAssemblyFromFile(parameters, filesToCompile);
			if (cr.Errors.Count > 0)
			{
				StringBuilder sb = new StringBuilder();
				// The message is a header line followed by one indented line per compiler message;
				// it is written to the console and also thrown.
				sb.AppendFormat("Errors building {0}", cr.PathToAssembly);
				sb.AppendLine();
				foreach (CompilerError error in cr.Errors)
				{
					sb.AppendFormat("  {0}", error.ToString());
					sb.AppendLine();
				}
				Console.Write(sb.ToString());
				throw new ApplicationException(sb.ToString());
			}

			File.Delete(xmlTempFile);
			File.Delete(infoTempFile);
			File.Delete(defsTempFile);
		}

		/// <summary>
		/// Each value is inserted verbatim inside a C# string literal, so a quote or backslash in
		/// the name or company breaks compilation. GuiDllVersion must be a version string that
		/// AssemblyVersion accepts; it is used for both the assembly version and the file version.
		/// </summary>
		private static void WriteAssemblyInfo(TextWriter writer, CustomMeasModuleXML xml)
		{
			string name = xml.name;
			string version = xml.Info.GuiDllVersion;
			string company = xml.Info.CompanyName;

			writer.WriteLine("using System.Reflection;");
			writer.WriteLine("using System.Runtime.CompilerServices;");
			writer.WriteLine("using System.Runtime.InteropServices;");
			writer.WriteLine();

			writer.WriteLine("[assembly: AssemblyTitle(\"{0} GUI Definitions\")]", name);
			writer.WriteLine("[assembly: AssemblyDescription(\"{0} GUI Definitions\")]", name);
			writer.WriteLine("[assembly: AssemblyConfiguration(\"\")]");
			writer.WriteLine("[assembly: AssemblyCompany(\"{0}\")]", company);
			writer.WriteLine("[assembly: AssemblyProduct(\"{0} GUI Definitions\")]", name);
			writer.WriteLine("[assembly: AssemblyCopyright(\"Copyright © {0} {1}\")]", xml.Info.CopyrightYear, company);
			writer.WriteLine("[assembly: AssemblyTrademark(\"\")]");
			writer.WriteLine("[assembly: AssemblyCulture(\"\")]");

			writer.WriteLine();
			writer.WriteLine("[assembly: ComVisible(false)]");

			writer.WriteLine();
			writer.WriteLine("[assembly: AssemblyVersion(\"{0}\")]", version);
			writer.WriteLine("[assembly: AssemblyFileVersion(\"{0}\")]", version);
		}

		/// <summary>
		/// Generates all types into namespace Fenmenia.PXI.Maestro.UI.Custom.&lt;module name&gt;.
		/// The XML written by WriteTestPlanStructure names these types by that full path.
		/// </summary>
		private static void WriteDefinitions(TextWriter writer, CustomMeasModuleXML xml, String xmlFileName)
		{
			// The module name becomes a namespace segment, so it must be a valid C# identifier.
			string name = xml.name;

			writer.WriteLine("using System;");
			writer.WriteLine("using System.ComponentModel;");
			writer.WriteLine("using System.Collections.Generic;");
			writer.WriteLine("using Fenmenia.PXI.Maestro.UI.Common;");

			// Opens the namespace that the closing brace at the end of this method ends;
			// everything written between them is inside it.
			writer.WriteLine("namespace {0}.{1}", CustomNamespace, name);
			writer.WriteLine(" {");

			// The enum is only emitted when Measurements is present. Entries for which IsDefault
			// is true are skipped, so Id 2 yields "afPtCustom_miMeas2 = 2,". C# accepts the
			// trailing comma.
			if (xml.Measurements != null)
			{
				writer.WriteLine("[Prefix(\"{0}\")]", MeasIdEnumValueBasePrefix);
				writer.WriteLine("[TypeConverter(typeof(MaestroEnumTypeConverter))]");
				writer.WriteLine("public enum {0}", MeasIdEnum);
				writer.WriteLine("{");
				writer.WriteLine("{0} = -1,", MeasIdEnumValueAll);
				foreach (CustomMeasModuleMeasurementsMeasurement measurement in xml.Measurements)
				{
					if (!CustomMeasModuleMeasurementsMeasurement.IsDefault(measurement))
					{
						writer.WriteLine("{0} = {1},", MeasIdEnumValuePrefix + measurement.Id.ToString(), measurement.Id);
					}
				}
				writer.WriteLine("}");
			}

			// The provider class is always emitted. It hands the XML file name to its base,
			// reports its Name as "Custom." plus the module name, and reports a fixed minimum GUI
			// version.
			writer.WriteLine("public class TestPlanProvider : TestPlanStructureProvider {");
			writer.WriteLine("public TestPlanProvider()");
			writer.WriteLine(": base(\"{0}\"){{}}", xmlFileName);
			writer.WriteLine("public override string Name{");
			writer.WriteLine("get {{ return \"Custom.{0}\"; }} }}", name);
			writer.WriteLine("public override Version MinGUIVersion{");
			// Not a format call, so single braces are written as they stand.
			writer.WriteLine("get { return new Version(\"1.0.0.0\"); } }");
			writer.WriteLine("}");
			writer.WriteLine();

			if (xml.Enumerations != null)
			{
				foreach (CustomMeasModuleEnumerationsEnumeration enumeration in xml.Enumerations)
				{
					// User enumerations get an empty Prefix, and each member's name and value are
					// copied verbatim.
					writer.WriteLine("[Prefix(\"\")]");
					writer.WriteLine("[TypeConverter(typeof(MaestroEnumTypeConverter))]");
					writer.WriteLine("public enum {0}", enumeration.name);
					writer.WriteLine("{");
					foreach (CustomMeasModuleEnumerationsEnumerationMember member in enumeration.Member)
					{
						writer.WriteLine("{0} = {1},", member.name, member.value);
					}
					writer.WriteLine("}");
				}
			}

			// Only results with an IndexType get a generated struct; unindexed results are
			// described in the XML directly by their CLR type name.
			if (xml.Results != null)
			{
				foreach (CustomMeasModuleResultsResult result in xml.Results)
				{
					if (!String.IsNullOrEmpty(result.IndexType))
					{
						string indexTypeName = TypeConverter(result.IndexTypeEnum);
						// With a secondary index, the whole struct text comes from a resource
						// format string rather than from inline WriteLine calls.
						if (!String.IsNullOrEmpty(result.SecondaryIndexType))
						{
							// double index
							string resultTypeName = TypeConverter(result.TypeEnum);
							// Characters outside [a-zA-Z0-9_] are stripped to make an identifier,
							// so "Freq (Hz)" becomes "FreqHz". An empty or all-invalid display
							// name falls back to "Index" or "SecondaryIndex".
							string indexName = InvalidVarNameChars.Replace(result.IndexDisplayName ?? "", "");
							string secondaryIndexName = InvalidVarNameChars.Replace(result.SecondaryIndexDisplayName ?? "", "");
							if (indexName.Length == 0) indexName = "Index";
							if (secondaryIndexName.Length == 0) secondaryIndexName = "SecondaryIndex";
							string secondaryIndexTypeName = TypeConverter(result.SecondaryIndexTypeEnum);

							StringBuilder sb = new StringBuilder();
							// Arguments come in triples of (property name, field name, type) for
							// the value, the index and the secondary index, filling placeholders
							// {0} to {8}.
							sb.AppendLine(String.Format(Properties.Resources.GuiDefsFile_ResultStruct_DoubleIndexed,
								result.name, LowerInitial(result.name, true), resultTypeName,
								indexName, LowerInitial(indexName, true), indexTypeName,
								secondaryIndexName, LowerInitial(secondaryIndexName, true), secondaryIndexTypeName));
							writer.Write(sb.ToString());
						}
						else
						{
							// Without a Trace, the result becomes a "<name>IndexedObject" struct;
							// with a Trace, it becomes a "<name>IndexedTrace" struct holding X and
							// Y double arrays.
							if (result.Trace == null)
							{
								string valueTypeName = TypeConverter(result.TypeEnum);
								// forceUnique ensures the field differs from the property: "Gain"
								// gives "gain", while an already lower-case "gain" gives "gain_".
								string valueName = LowerInitial(result.name, true);

								// The attribute records the index and value types of the struct.
								writer.WriteLine("[IndexedObjectType(typeof({0}), typeof({1}))]", indexTypeName, valueTypeName);
								writer.WriteLine("public struct {0}IndexedObject : IndexedObject", result.name);
								writer.WriteLine("{");
								writer.WriteLine("\tprivate {0} index;", indexTypeName);
								writer.WriteLine("\tprivate {0} {1};", valueTypeName, valueName);
								writer.WriteLine("\t[Category(\"Index\")]");
								writer.WriteLine("\tpublic {0} Index", indexTypeName);
								writer.WriteLine("\t{ get { return this.index; } set { this.index = value; } }");
								writer.WriteLine("\t[Category(\"Value\")]");
								writer.WriteLine("\tpublic {0} {1}", valueTypeName, result.name);
								writer.WriteLine("\t{{ get {{ return this.{0}; }} set {{ this.{0} = value; }} }}", valueName);
								writer.WriteLine("\tpublic override string ToString()");
								writer.WriteLine("\t{ return StructHelper.ConvertIndexedStructToString(this); }");
								// The one-argument Parse passes null as the default index. Both
								// overloads rely on StructHelper for the text format, and ToString
								// uses it for the reverse direction.
								writer.WriteLine("\tpublic static {0}IndexedObject Parse(string s)", result.name);
								writer.WriteLine("\t{{ return {0}IndexedObject.Parse(s, null); }}", result.name);
								writer.WriteLine("\tpublic static {0}IndexedObject Parse(string s, string defaultIndexValue)", result.name);
								writer.WriteLine("\t{{ return ({0}IndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof({0}IndexedObject), defaultIndexValue); }}", result.name);
								// Explicit interface members expose index and value as object; the
								// setters cast back to the concrete types, so a wrongly typed
								// value fails with an invalid cast at runtime.
								writer.WriteLine("\tobject IndexedObject.Index");
								writer.WriteLine("\t{{ get {{ return this.index; }} set {{ this.index = ({0})value; }} }}", indexTypeName);
								writer.WriteLine("\tobject IndexedObject.Value");
								writer.WriteLine("\t{{ get {{ return this.{0}; }} set {{ this.{0} = ({1})value; }} }}", valueName, valueTypeName);
								writer.WriteLine("}");
							}
							else
							{
								// Unlike the IndexedObject struct, the trace struct has no type
								// attribute and no Parse methods; only the index type varies.
								writer.WriteLine("public struct {0}IndexedTrace : IndexedTrace", result.name);
								writer.WriteLine("{");
								writer.WriteLine("\tprivate {0} index;", indexTypeName);
								writer.WriteLine("\tprivate double[] xAxis;");
								writer.WriteLine("\tprivate double[] yAxis;");
								writer.WriteLine("\t[Category(\"Index\")]");
								writer.WriteLine("\tpublic {0} Index", indexTypeName);
								writer.WriteLine("\t{ get { return this.index; } set { this.index = value; } }");
								writer.WriteLine("\t[Category(\"Value\")]");
								writer.WriteLine("\tpublic double[] XAxis");
								writer.WriteLine("\t{ get { return this.xAxis; } set { this.xAxis = value; } }");
								writer.WriteLine("\t[Category(\"Value\")]");
								writer.WriteLine("\tpublic double[] YAxis");
								writer.WriteLine("\t{ get { return this.yAxis; } set { this.yAxis = value; } }");
								writer.WriteLine("\tpublic override string ToString()");
								writer.WriteLine("\t{ return StructHelper.ConvertIndexedTraceToString(this); }");
								writer.WriteLine("\tobject IndexedTrace.Index");
								writer.WriteLine("\t{{ get {{ return this.index; }} set {{ this.index = ({0})value; }} }}", indexTypeName);
								writer.WriteLine("\tdouble[] IndexedTrace.XAxis");
								writer.WriteLine("\t{ get { return this.xAxis; } set { this.xAxis = value; } }");
								writer.WriteLine("\tdouble[] IndexedTrace.YAxis");
								writer.WriteLine("\t{ get { return this.yAxis; } set { this.yAxis = value; } }");
								writer.WriteLine("}");
								writer.WriteLine("");
							}
						}
					}
				}
			}
			// Closes the module namespace opened near the top of this method.
			writer.WriteLine("}");
		}

		/// <summary>
		/// Built-in setting added to every module. Its type and default refer to an enum in the
		/// Common assembly, and ignoreParentSetting is "true".
		/// </summary>
		private static void AddExecutionModeSetting(TestPlanDefinitionTestGroupDefinition testGroupDef)
		{
			// Setting Elements
			TestPlanDefinitionTestGroupDefinitionSetting setting = new TestPlanDefinitionTestGroupDefinitionSetting();
			setting.name = "ExecutionMode";
			setting.displayName = "Execution Mode";
			setting.category = "Execution";
			setting.description = "This property defines how this test node will get executed during initial and repeat executions";
			setting.typeName = "Fenmenia.PXI.Maestro.UI.Common.afPt_TestNodeExecutionMode_t";
			setting.usage = "TestGroup, TestPoint";
			setting.defaultValue = "afPt_tnemDefault";
			setting.ignoreParentSetting = "true";
			testGroupDef.Setting.Add(setting);
		}

		/// <summary>
		/// Same shape as ExecutionMode, but it uses the repeat-execution enum and defaults to the
		/// failed-child-nodes-only member.
		/// </summary>
		private static void AddRepeatExecutionModeSetting(TestPlanDefinitionTestGroupDefinition testGroupDef)
		{
			// Setting Elements
			TestPlanDefinitionTestGroupDefinitionSetting setting = new TestPlanDefinitionTestGroupDefinitionSetting();
			setting.name = "RepeatExecutionMode";
			setting.displayName = "Repeat Execution Mode";
			setting.category = "Execution";
			setting.description = "This property defines defines how the test node's child nodes get executed during retries";
			setting.typeName = "Fenmenia.PXI.Maestro.UI.Common.afPt_TestNodeRepeatExecutionMode_t";
			setting.usage = "TestGroup, TestPoint";
			setting.defaultValue = "afPt_tnremFailedChildNodesOnly";
			setting.ignoreParentSetting = "true";
			testGroupDef.Setting.Add(setting);
		}

		/// <summary>
		/// No defaultValue is set, so the XML attribute is left out.
		/// </summary>
		private static void AddCommentSetting(TestPlanDefinitionTestGroupDefinition testGroupDef)
		{
			TestPlanDefinitionTestGroupDefinitionSetting setting = new TestPlanDefinitionTestGroupDefinitionSetting();
			setting.name = "Comment";
			setting.displayName = "Comment";
			setting.category = "General";
			setting.description = "Comment text";
			setting.typeName = TypeConverter(CustomXMLEnum.Type.String);
			setting.usage = "TestGroup, TestPoint";
			setting.ignoreParentSetting = "true";
			testGroupDef.Setting.Add(setting);
		}

		/// <summary>
		/// Defaults to "1" as a System.UInt32, and unlike the other three built-ins it does not set
		/// ignoreParentSetting.
		/// </summary>
		private static void AddIterationCountSetting(TestPlanDefinitionTestGroupDefinition testGroupDef)
		{
			TestPlanDefinitionTestGroupDefinitionSetting setting = new TestPlanDefinitionTestGroupDefinitionSetting();
			setting.name = "IterationCount";
			setting.displayName = "Iteration Count";
			setting.category = "General";
			setting.description = "The number of iterations to perform";
			setting.typeName = TypeConverter(CustomXMLEnum.Type.UInt32);
			setting.usage = "TestGroup, TestPoint";
			setting.defaultValue = "1";
			testGroupDef.Setting.Add(setting);
		}

		/// <summary>
		/// Builds a TestPlanDefinition object tree in memory and serializes it with XmlSerializer.
		/// The four built-in settings are added before the module's own settings, so they come
		/// first in the XML.
		/// </summary>
		private static void WriteTestPlanStructure(FileStream stream, CustomMeasModuleXML xml)
		{
			TestPlanDefinition tpDef = new TestPlanDefinition();
			tpDef.TestGroupDefinition = new TestPlanDefinitionTestGroupDefinition();
			tpDef.TestGroupDefinition.type = "Custom";
			// Any module type other than System is written as "User".
			tpDef.TestGroupDefinition.customType = xml.Info.ModuleType == CustomXMLEnum.ModuleType.System ? "System" : "User";
			tpDef.TestGroupDefinition.customName = xml.name;
			tpDef.TestGroupDefinition.Setting = new List<TestPlanDefinitionTestGroupDefinitionSetting>();
			tpDef.TestGroupDefinition.Measurements = new List<TestPlanDefinitionTestGroupDefinitionMeasurements>();
			tpDef.TestGroupDefinition.Result = new List<TestPlanDefinitionTestGroupDefinitionResult>();
			tpDef.TestGroupDefinition.requiredGUIFeatures = "CustomModule";
			tpDef.TestGroupDefinition.moduleFeatures = "LimitChecking";

			AddExecutionModeSetting(tpDef.TestGroupDefinition);
			AddRepeatExecutionModeSetting(tpDef.TestGroupDefinition);
			AddCommentSetting(tpDef.TestGroupDefinition);
			AddIterationCountSetting(tpDef.TestGroupDefinition);

			// Setting Elements
			TestPlanDefinitionTestGroupDefinitionSetting setting;
			// Enum-typed settings refer to the generated enum by full name, such as module "Foo"
			// with EnumName "Mode" giving "Fenmenia.PXI.Maestro.UI.Custom.Foo.Mode", plus "[]"
			// when the array flag is set. Other types go through TypeConverter.
			foreach (CustomMeasModuleSettingsSetting xSetting in xml.Settings)
			{
				setting = new TestPlanDefinitionTestGroupDefinitionSetting();
				setting.name = xSetting.name;
				setting.displayName = xSetting.DisplayName;
				setting.category = xSetting.Category;
				setting.description = xSetting.Description;
				if (CustomXMLEnum.IsTypeEnum(xSetting.TypeEnum))
				{
					setting.typeName = CustomNamespaceName(xml, xSetting.EnumName);
					if (CustomXMLEnum.IsTypeArray(xSetting.TypeEnum))
					{
						setting.typeName += "[]";
					}
				}
				else
				{
					setting.typeName = TypeConverter(xSetting.TypeEnum);
				}
				setting.usage = xSetting.Usage;
				setting.defaultValue = xSetting.Default;
				setting.multiplier = xSetting.Multiplier;
				// The default multiplier and display units simply copy the setting's own
				// multiplier and unit.
				setting.defaultMultiplier = setting.multiplier;
				setting.units = xSetting.Unit;
				setting.displayUnits = setting.units;

				tpDef.TestGroupDefinition.Setting.Add(setting);
			}

			// Measurements
			{
				// There is exactly one Measurements element; its "all" value and typeName point at
				// the generated measurement enum.
				TestPlanDefinitionTestGroupDefinitionMeasurements measurements = new TestPlanDefinitionTestGroupDefinitionMeasurements();
				measurements.all = MeasIdEnumValueAll;
				measurements.typeName = CustomNamespaceName(xml, MeasIdEnum);
				measurements.Measurement = new List<TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurement>();
				tpDef.TestGroupDefinition.Measurements.Add(measurements);

				// Measurement element
				foreach (CustomMeasModuleMeasurementsMeasurement xMeasurement in xml.Measurements)
				{
					// Same IsDefault filter as WriteDefinitions, so each XML measurement id
					// matches a member of the generated enum.
					if (!CustomMeasModuleMeasurementsMeasurement.IsDefault(xMeasurement))
					{
						TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurement measurement = new TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurement();
						measurement.id = MeasIdEnumValuePrefix + xMeasurement.Id.ToString();
						measurement.displayName = xMeasurement.DisplayName;
						measurement.@default = "afPt_rtLive";
						measurement.ResultType = new List<TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurementResultType>();

						// ResultType element
						CustomXMLEnum.ResultTypes rtypes = xml.GetResultTypesForMeasurement(xMeasurement.Id);
						// The result-type names are taken from the enum's text form split on
						// commas. Trim removes the space after each comma, so "Live, Max" gives
						// "afPt_rtLive" and "afPt_rtMaxHold".
						String[] rtArray = rtypes.ToString().Split(',');
						foreach (String rt in rtArray)
						{
							TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurementResultType resultType = new TestPlanDefinitionTestGroupDefinitionMeasurementsMeasurementResultType();
							resultType.resultType = "afPt_rt" + rt.Trim();

							// Any name containing "Min" or "Max" gets "Hold" appended.
							if (rt.Contains("Min") || rt.Contains("Max"))
							{
								resultType.resultType = resultType.resultType + "Hold";
							}

							measurement.ResultType.Add(resultType);
						}

						measurements.Measurement.Add(measurement);
					}
				}
			}

			// Results
			foreach (CustomMeasModuleResultsResult xResult in xml.Results)
			{
				TestPlanDefinitionTestGroupDefinitionResult result = new TestPlanDefinitionTestGroupDefinitionResult();

				result.name = xResult.name;
				// Unindexed results use the plain CLR type name. Indexed results use an array of
				// the generated struct, such as module "Foo" and result "Power" without a trace
				// giving "Fenmenia.PXI.Maestro.UI.Custom.Foo.PowerIndexedObject[]".
				if (String.IsNullOrEmpty(xResult.IndexType))
				{
					result.resultType = TypeConverter(xResult.TypeEnum);
				}
				else
				{
					result.resultType = CustomNamespaceName(xml, IndexedTypeName(xResult));
					if (String.IsNullOrEmpty(xResult.SecondaryIndexType))
					{
						// A single index is written to the index* attributes; a null display name
						// becomes "".
						result.indexName = "index";
						result.indexTypeName = TypeConverter(xResult.IndexTypeEnum);
						result.indexDisplayName = String.IsNullOrEmpty(xResult.IndexDisplayName) ? "" : xResult.IndexDisplayName;
					}
					else
					{
						// For two indexes, both index0Name and index1Name are "index"; only their
						// types and display names differ.
						result.index0Name = "index";
						result.index0TypeName = TypeConverter(xResult.IndexTypeEnum);
						result.index0DisplayName = String.IsNullOrEmpty(xResult.IndexDisplayName) ? "" : xResult.IndexDisplayName;
						result.index1Name = "index";
						result.index1TypeName = TypeConverter(xResult.SecondaryIndexTypeEnum);
						result.index1DisplayName = String.IsNullOrEmpty(xResult.SecondaryIndexDisplayName) ? "" : xResult.SecondaryIndexDisplayName;
					}
				}
				result.displayName = xResult.DisplayName;
				// Uses the same prefix as the enum members, so MeasurementId 3 refers to
				// "afPtCustom_miMeas3".
				result.measId = MeasIdEnumValuePrefix + xResult.MeasurementId.ToString();
				// The lower-cased text of AllowLimits, so True becomes "true".
				result.limitCheck = xResult.AllowLimits.ToString().ToLower();
				// Non-trace results carry one multiplier and unit. Traces instead carry a style
				// and the X and Y axis names, multipliers and units, and each default or display
				// value copies its base value.
				if (xResult.Trace == null)
				{
					result.multiplier = xResult.Multiplier;
					result.units = xResult.Unit;
				}
				else
				{
					result.isTrace = "true";
					result.traceStyle = xResult.Trace.Style;
					result.traceDisplayStyle = result.traceStyle;
					// traceOptions is only set when OptionsValue is positive; otherwise it stays
					// null and XmlSerializer omits the attribute.
					if (0 < xResult.Trace.OptionsValue)
					{
						result.traceOptions = xResult.Trace.Options;
					}
					result.xAxis = xResult.Trace.XDisplay.Name;
					result.xMultiplier = xResult.Trace.XDisplay.Multiplier;
					result.xDefaultMultiplier = result.xMultiplier;
					result.xUnits = xResult.Trace.XDisplay.Unit;
					result.xDisplayUnits = result.xUnits;
					result.yAxis = xResult.Trace.YDisplay.Name;
					result.yMultiplier = xResult.Trace.YDisplay.Multiplier;
					result.yDefaultMultiplier = result.yMultiplier;
					result.yUnits = xResult.Trace.YDisplay.Unit;
					result.yDisplayUnits = result.yUnits;
				}

				tpDef.TestGroupDefinition.Result.Add(result);
			}

			XmlSerializer serTpDef = new XmlSerializer(typeof(TestPlanDefinition));
			serTpDef.Serialize(stream, tpDef);
		}

		// Translation and/or conversion routines

		private static string CustomNamespaceName(CustomMeasModuleXML xml, string name)
		{
			// For module "Foo" and name "X", this gives "Fenmenia.PXI.Maestro.UI.Custom.Foo.X".
			return CustomNamespace + "." + xml.name + "." + name;
		}

		/// <summary>
		/// Returns an array type name whose element is the struct WriteDefinitions emits for
		/// single-indexed results: "&lt;name&gt;IndexedObject[]" without a trace and
		/// "&lt;name&gt;IndexedTrace[]" with one.
		/// </summary>
		private static string IndexedTypeName(CustomMeasModuleResultsResult result)
		{
			if (result.Trace == null)
			{
				return result.name + "IndexedObject[]";
			}
			else
			{
				return result.name + "IndexedTrace[]";
			}
		}

		/// <summary>
		/// When IsTypeArray is true, XOR with Type.Array gives the element type, which is converted
		/// recursively and suffixed with "[]", so Int32 combined with Array gives "System.Int32[]".
		/// Boolean maps to the Common AFBOOL type, Trace maps to "System.Double[]", and any
		/// unlisted value throws ArgumentException.
		/// </summary>
		private static string TypeConverter(CustomXMLEnum.Type type)
		{
			if (CustomXMLEnum.IsTypeArray(type))
			{
				return TypeConverter(type ^ CustomXMLEnum.Type.Array) + "[]";
			}

			switch (type)
			{
				case CustomXMLEnum.Type.Boolean:
					return "Fenmenia.PXI.Maestro.UI.Common.AFBOOL";
				case CustomXMLEnum.Type.Int16:
					return "System.Int16";
				case CustomXMLEnum.Type.UInt16:
					return "System.UInt16";
				case CustomXMLEnum.Type.Int32:
					return "System.Int32";
				case CustomXMLEnum.Type.UInt32:
					return "System.UInt32";
				case CustomXMLEnum.Type.Int64:
					return "System.Int64";
				case CustomXMLEnum.Type.UInt64:
					return "System.UInt64";
				case CustomXMLEnum.Type.Real32:
					return "System.Single";
				case CustomXMLEnum.Type.Real64:
					return "System.Double";
				case CustomXMLEnum.Type.String:
					return "System.String";
				case CustomXMLEnum.Type.Trace:
					return "System.Double[]";
				default:
					throw new ArgumentException("Unexpected type to translate");
			}
		}

		/// <summary>
		/// Lower-cases only the first character with the invariant culture. If that changes nothing
		/// and forceUnique is set, "_" is appended so the result always differs from the input. An
		/// empty string makes Substring throw.
		/// </summary>
		private static string LowerInitial(string value, bool forceUnique)
		{
			string result = value.Substring(0, 1).ToLowerInvariant() + value.Substring(1);
			if (forceUnique && result == value)
			{
				result += "_";
			}
			return result;
		}
	}
}
