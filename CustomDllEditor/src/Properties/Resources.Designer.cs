namespace CustomDllEditor.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder
    // クラスを使用して、自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスによって使用されているキャッシュされた ResourceManager
        ///   インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CustomDllEditor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   すべてのリソース検索について、現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ApiResultsDeclaration_array {
            get {
                return ResourceManager.GetString("ApiResultsDeclaration_array", resourceCulture);
            }
        }
        
        internal static string ApiResultsDeclaration_arrayIndexed {
            get {
                return ResourceManager.GetString("ApiResultsDeclaration_arrayIndexed", resourceCulture);
            }
        }
        
        internal static string ApiResultsDeclaration_doubleIndexed {
            get {
                return ResourceManager.GetString("ApiResultsDeclaration_doubleIndexed", resourceCulture);
            }
        }
        
        internal static string ApiResultsDeclaration_simple {
            get {
                return ResourceManager.GetString("ApiResultsDeclaration_simple", resourceCulture);
            }
        }
        
        internal static string ApiResultsDeclaration_simpleIndexed {
            get {
                return ResourceManager.GetString("ApiResultsDeclaration_simpleIndexed", resourceCulture);
            }
        }
        
        internal static string ApiResultsDeclaration_trace {
            get {
                return ResourceManager.GetString("ApiResultsDeclaration_trace", resourceCulture);
            }
        }
        
        internal static string ApiResultsDeclaration_traceIndexed {
            get {
                return ResourceManager.GetString("ApiResultsDeclaration_traceIndexed", resourceCulture);
            }
        }
        
        internal static string ApiResultsDefinition_array {
            get {
                return ResourceManager.GetString("ApiResultsDefinition_array", resourceCulture);
            }
        }
        
        internal static string ApiResultsDefinition_arrayIndexed {
            get {
                return ResourceManager.GetString("ApiResultsDefinition_arrayIndexed", resourceCulture);
            }
        }
        
        internal static string ApiResultsDefinition_doubleIndexed {
            get {
                return ResourceManager.GetString("ApiResultsDefinition_doubleIndexed", resourceCulture);
            }
        }
        
        internal static string ApiResultsDefinition_indexQueries {
            get {
                return ResourceManager.GetString("ApiResultsDefinition_indexQueries", resourceCulture);
            }
        }
        
        internal static string ApiResultsDefinition_simple {
            get {
                return ResourceManager.GetString("ApiResultsDefinition_simple", resourceCulture);
            }
        }
        
        internal static string ApiResultsDefinition_simpleIndexed {
            get {
                return ResourceManager.GetString("ApiResultsDefinition_simpleIndexed", resourceCulture);
            }
        }
        
        internal static string ApiResultsDefinition_trace {
            get {
                return ResourceManager.GetString("ApiResultsDefinition_trace", resourceCulture);
            }
        }
        
        internal static string ApiResultsDefinition_traceIndexed {
            get {
                return ResourceManager.GetString("ApiResultsDefinition_traceIndexed", resourceCulture);
            }
        }
        
        internal static string ApiSettingsDeclaration_array {
            get {
                return ResourceManager.GetString("ApiSettingsDeclaration_array", resourceCulture);
            }
        }
        
        internal static string ApiSettingsDeclaration_simple {
            get {
                return ResourceManager.GetString("ApiSettingsDeclaration_simple", resourceCulture);
            }
        }
        
        internal static string ApiSettingsDeclaration_string {
            get {
                return ResourceManager.GetString("ApiSettingsDeclaration_string", resourceCulture);
            }
        }
        
        internal static string ApiSettingsDefinition_array {
            get {
                return ResourceManager.GetString("ApiSettingsDefinition_array", resourceCulture);
            }
        }
        
        internal static string ApiSettingsDefinition_simple {
            get {
                return ResourceManager.GetString("ApiSettingsDefinition_simple", resourceCulture);
            }
        }
        
        internal static string ApiSettingsDefinition_string {
            get {
                return ResourceManager.GetString("ApiSettingsDefinition_string", resourceCulture);
            }
        }
        
        internal static string ClassResultsDeclaration {
            get {
                return ResourceManager.GetString("ClassResultsDeclaration", resourceCulture);
            }
        }
        
        internal static string ClassResultsDeclaration_array {
            get {
                return ResourceManager.GetString("ClassResultsDeclaration_array", resourceCulture);
            }
        }
        
        internal static string ClassResultsDeclaration_arrayIndexed {
            get {
                return ResourceManager.GetString("ClassResultsDeclaration_arrayIndexed", resourceCulture);
            }
        }
        
        internal static string ClassResultsDeclaration_doubleIndexed {
            get {
                return ResourceManager.GetString("ClassResultsDeclaration_doubleIndexed", resourceCulture);
            }
        }
        
        internal static string ClassResultsDeclaration_simple {
            get {
                return ResourceManager.GetString("ClassResultsDeclaration_simple", resourceCulture);
            }
        }
        
        internal static string ClassResultsDeclaration_simpleIndexed {
            get {
                return ResourceManager.GetString("ClassResultsDeclaration_simpleIndexed", resourceCulture);
            }
        }
        
        internal static string ClassResultsDeclaration_trace {
            get {
                return ResourceManager.GetString("ClassResultsDeclaration_trace", resourceCulture);
            }
        }
        
        internal static string ClassResultsDeclaration_traceIndexed {
            get {
                return ResourceManager.GetString("ClassResultsDeclaration_traceIndexed", resourceCulture);
            }
        }
        
        internal static string ClassResultsDefinition_array {
            get {
                return ResourceManager.GetString("ClassResultsDefinition_array", resourceCulture);
            }
        }
        
        internal static string ClassResultsDefinition_arrayIndexed {
            get {
                return ResourceManager.GetString("ClassResultsDefinition_arrayIndexed", resourceCulture);
            }
        }
        
        internal static string ClassResultsDefinition_doubleIndexed {
            get {
                return ResourceManager.GetString("ClassResultsDefinition_doubleIndexed", resourceCulture);
            }
        }
        
        internal static string ClassResultsDefinition_simple {
            get {
                return ResourceManager.GetString("ClassResultsDefinition_simple", resourceCulture);
            }
        }
        
        internal static string ClassResultsDefinition_simpleIndexed {
            get {
                return ResourceManager.GetString("ClassResultsDefinition_simpleIndexed", resourceCulture);
            }
        }
        
        internal static string ClassResultsDefinition_trace {
            get {
                return ResourceManager.GetString("ClassResultsDefinition_trace", resourceCulture);
            }
        }
        
        internal static string ClassResultsDefinition_traceIndexed {
            get {
                return ResourceManager.GetString("ClassResultsDefinition_traceIndexed", resourceCulture);
            }
        }
        
        internal static string ClassResultsMember {
            get {
                return ResourceManager.GetString("ClassResultsMember", resourceCulture);
            }
        }
        
        internal static string ClassResultsMember_array {
            get {
                return ResourceManager.GetString("ClassResultsMember_array", resourceCulture);
            }
        }
        
        internal static string ClassResultsMember_arrayIndexed {
            get {
                return ResourceManager.GetString("ClassResultsMember_arrayIndexed", resourceCulture);
            }
        }
        
        internal static string ClassResultsMember_doubleIndexed {
            get {
                return ResourceManager.GetString("ClassResultsMember_doubleIndexed", resourceCulture);
            }
        }
        
        internal static string ClassResultsMember_simple {
            get {
                return ResourceManager.GetString("ClassResultsMember_simple", resourceCulture);
            }
        }
        
        internal static string ClassResultsMember_simpleIndexed {
            get {
                return ResourceManager.GetString("ClassResultsMember_simpleIndexed", resourceCulture);
            }
        }
        
        internal static string ClassResultsMember_trace {
            get {
                return ResourceManager.GetString("ClassResultsMember_trace", resourceCulture);
            }
        }
        
        internal static string ClassResultsMember_traceIndexed {
            get {
                return ResourceManager.GetString("ClassResultsMember_traceIndexed", resourceCulture);
            }
        }
        
        internal static string ClassSettingsDeclaration_array {
            get {
                return ResourceManager.GetString("ClassSettingsDeclaration_array", resourceCulture);
            }
        }
        
        internal static string ClassSettingsDeclaration_simple {
            get {
                return ResourceManager.GetString("ClassSettingsDeclaration_simple", resourceCulture);
            }
        }
        
        internal static string ClassSettingsDeclaration_string {
            get {
                return ResourceManager.GetString("ClassSettingsDeclaration_string", resourceCulture);
            }
        }
        
        internal static string ClassSettingsDefinition_array {
            get {
                return ResourceManager.GetString("ClassSettingsDefinition_array", resourceCulture);
            }
        }
        
        internal static string ClassSettingsDefinition_bool {
            get {
                return ResourceManager.GetString("ClassSettingsDefinition_bool", resourceCulture);
            }
        }
        
        internal static string ClassSettingsDefinition_boolarray {
            get {
                return ResourceManager.GetString("ClassSettingsDefinition_boolarray", resourceCulture);
            }
        }
        
        internal static string ClassSettingsDefinition_simple {
            get {
                return ResourceManager.GetString("ClassSettingsDefinition_simple", resourceCulture);
            }
        }
        
        internal static string ClassSettingsDefinition_string {
            get {
                return ResourceManager.GetString("ClassSettingsDefinition_string", resourceCulture);
            }
        }
        
        internal static string ClassSettingsGetDeclaration {
            get {
                return ResourceManager.GetString("ClassSettingsGetDeclaration", resourceCulture);
            }
        }
        
        internal static string ClassSettingsSetDeclaration_array {
            get {
                return ResourceManager.GetString("ClassSettingsSetDeclaration_array", resourceCulture);
            }
        }
        
        internal static string ClassSettingsSetDeclaration_simple {
            get {
                return ResourceManager.GetString("ClassSettingsSetDeclaration_simple", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplate_cpp {
            get {
                return ResourceManager.GetString("CustomDllTemplate_cpp", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplate_def {
            get {
                return ResourceManager.GetString("CustomDllTemplate_def", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplate_h {
            get {
                return ResourceManager.GetString("CustomDllTemplate_h", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplate_rc {
            get {
                return ResourceManager.GetString("CustomDllTemplate_rc", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplateBase_h {
            get {
                return ResourceManager.GetString("CustomDllTemplateBase_h", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplateDll_cpp {
            get {
                return ResourceManager.GetString("CustomDllTemplateDll_cpp", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplateDll_h {
            get {
                return ResourceManager.GetString("CustomDllTemplateDll_h", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplateDllErrorType_h {
            get {
                return ResourceManager.GetString("CustomDllTemplateDllErrorType_h", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplateDllTypes_h {
            get {
                return ResourceManager.GetString("CustomDllTemplateDllTypes_h", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplateDutInstance_cpp {
            get {
                return ResourceManager.GetString("CustomDllTemplateDutInstance_cpp", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplateDutInstance_h {
            get {
                return ResourceManager.GetString("CustomDllTemplateDutInstance_h", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplateDutInstanceBase_cpp {
            get {
                return ResourceManager.GetString("CustomDllTemplateDutInstanceBase_cpp", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplateDutInstanceBase_h {
            get {
                return ResourceManager.GetString("CustomDllTemplateDutInstanceBase_h", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplateDutResults_h {
            get {
                return ResourceManager.GetString("CustomDllTemplateDutResults_h", resourceCulture);
            }
        }
        
        internal static string CustomDllTemplateSettings_cpp {
            get {
                return ResourceManager.GetString("CustomDllTemplateSettings_cpp", resourceCulture);
            }
        }

        internal static string CustomDllTemplateSettings_h {
            get {
                return ResourceManager.GetString("CustomDllTemplateSettings_h", resourceCulture);
            }
        }

        internal static string ErrorException_h {
            get {
                return ResourceManager.GetString("ErrorException_h", resourceCulture);
            }
        }

        internal static string GuiDefsFile_ResultStruct_DoubleIndexed {
            get {
                return ResourceManager.GetString("GuiDefsFile_ResultStruct_DoubleIndexed", resourceCulture);
            }
        }
        
        internal static string InterfaceSettingsSetDeclaration_array {
            get {
                return ResourceManager.GetString("InterfaceSettingsSetDeclaration_array", resourceCulture);
            }
        }
        
        internal static string InterfaceSettingsSetDeclaration_simple {
            get {
                return ResourceManager.GetString("InterfaceSettingsSetDeclaration_simple", resourceCulture);
            }
        }
        
        internal static string LibraryDetails_h {
            get {
                return ResourceManager.GetString("LibraryDetails_h", resourceCulture);
            }
        }

        internal static string ReadMe_txt {
            get {
                return ResourceManager.GetString("ReadMe_txt", resourceCulture);
            }
        }

        internal static string ResultData_h {
            get {
                return ResourceManager.GetString("ResultData_h", resourceCulture);
            }
        }

        internal static string ThrowingStatus_h {
            get {
                return ResourceManager.GetString("ThrowingStatus_h", resourceCulture);
            }
        }

        internal static string ToDo_h {
            get {
                return ResourceManager.GetString("ToDo_h", resourceCulture);
            }
        }

        internal static string version_h {
            get {
                return ResourceManager.GetString("version_h", resourceCulture);
            }
        }
    }
}
