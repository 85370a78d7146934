/*
 * Holds one named hardware setup (digitizer, signal generator, DutConnectionControl settings,
 * switch control and VST self-calibration settings) and moves it to and from XML. The XML
 * constructor finds child elements by name and hands each one to the matching nested class's
 * static LoadXml factory. Each factory reads attributes, reports every problem to the shared
 * ErrorLogForm and returns null when required strings are missing. Loading carries on past errors,
 * so a single pass collects every message. CreateXml reverses the process, with each part building
 * its own element under the names the loader looks for. No member shown changes a field after
 * construction.
 */
using System;
using System.Xml;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    public class HardwareConfiguration
    {
        #region Members
        /// <summary>
        /// Taken from the Name attribute when loading from XML. It is null after a load that found
        /// no Name attribute, which ToString reports as "Unnamed Configuration".
        /// </summary>
        private string name;

        /// <summary>
        /// After an XML load, each of these can be null when its element is missing or its factory
        /// returned null. CreateXml needs all four to be non-null.
        /// </summary>
        private DigitizerConfiguration digitizer;
        private SigGenConfiguration sigGen;
        private DccConfiguration dcc;
        private SwitchControlConfiguration switchControl;

        /// <summary>
        /// Filled by LoadVstSelfCalXml when loading from XML, starting from the defaults below.
        /// </summary>
        private afPt_VstSelfCalMode_t vstSelfCalMode;
        private double vstSelfCalTempDelta;
        #endregion

        /// <summary>
        /// LoadVstSelfCalXml falls back to this value whenever the attribute is absent or fails to
        /// parse.
        /// </summary>
        public static readonly afPt_VstSelfCalMode_t DefaultVstSelfCalMode = afPt_VstSelfCalMode_t.afPt_VSC_OFF;
        /// <summary>
        /// Stored and written back as a plain double; the code here gives it no unit or range
        /// check.
        /// </summary>
        public static readonly double DefaultVstSelfCalTempDelta = 5.0;

        #region Constructors
        /// <summary>
        /// Builds a configuration directly from values with no validation, so parts may be stored
        /// as null and the name as given.
        /// </summary>
        public HardwareConfiguration(string configurationName, DigitizerConfiguration digitizer, SigGenConfiguration sigGen, DccConfiguration dcc, SwitchControlConfiguration switchControl, 
                                        afPt_VstSelfCalMode_t vstSelfCalMode, double vstSelfCalTempDelta)
        {
            this.name = configurationName;

            this.digitizer = digitizer;
            this.sigGen = sigGen;
            this.dcc = dcc;
            this.switchControl = switchControl;

            this.vstSelfCalMode = vstSelfCalMode;
            this.vstSelfCalTempDelta = vstSelfCalTempDelta;
        }

        /// <summary>
        /// Expects an element with a Name attribute, Digitizer, SignalGenerator and
        /// DutConnectionControl children, and an optional SwitchControl child. Each failure is
        /// logged and loading continues, so one bad file reports all of its problems at once.
        /// </summary>
        public HardwareConfiguration(XmlNode node, ErrorLogForm errorLog)
        {
            name = XmlHelper.GetAttributeString(node, "Name");
            // With a null name, every later message starts with an empty prefix because
            // String.Format writes null as empty text. For an element named Config, the message is
            // ":Config: Failed to find Digitizer node".
            if (name == null) AddError(name, node, "Configuration Name not defined", errorLog);

            // Only the first direct child with the exact name is used, so a second Digitizer
            // element is ignored.
            XmlNode child = FindNode(node, "Digitizer");
            if (child == null) AddError(name, node, "Failed to find Digitizer node", errorLog);
            else digitizer = DigitizerConfiguration.LoadXml(name, child, errorLog);

            child = FindNode(node, "SignalGenerator");
            if (child == null) AddError(name, node, "Failed to find SignalGenerator node", errorLog);
            else sigGen = SigGenConfiguration.LoadXml(name, child, errorLog);

            child = FindNode(node, "DutConnectionControl");
            if (child == null) AddError(name, node, "Failed to find DutConnectionControl node", errorLog);
            else dcc = DccConfiguration.LoadXml(name, child, errorLog);
            
            // SwitchControl is optional. When it is absent, the part is disabled with empty
            // strings and no error is logged.
            child = FindNode(node, "SwitchControl");
            if (child == null) switchControl = new SwitchControlConfiguration(false, "", "");
            else switchControl = SwitchControlConfiguration.LoadXml(name, child, errorLog);

            // Runs last, after name has been set, because its error messages use name as their
            // prefix.
            LoadVstSelfCalXml(node, errorLog);
        }
        #endregion

        #region Get and Set methods

        /// <summary>
        /// Read-only getters; they can return null after an XML load that failed for that part.
        /// </summary>
        public DigitizerConfiguration Digitizer { get { return digitizer; } }
        public SigGenConfiguration SignalGenerator { get { return sigGen; } }
        public DccConfiguration Dcc { get { return dcc; } }
        public SwitchControlConfiguration SwitchControl { get { return switchControl; } }

        public afPt_VstSelfCalMode_t VstSelfCalMode { get { return vstSelfCalMode; } }
        public double VstSelfCalTempDelta { get { return vstSelfCalTempDelta; } }
        #endregion

        #region Xml Methods
        /// <summary>
        /// Scans only direct children and compares Name with ordinal, case-sensitive equality. It
        /// returns null when nothing matches, and callers treat that as a missing element.
        /// </summary>
        private XmlNode FindNode(XmlNode parentNode, string nodeName)
        {
            XmlNode childNode = null;
            foreach (XmlNode child in parentNode.ChildNodes)
            {
                if (child.Name == nodeName)
                {
                    childNode = child;
                    break;
                }
            }
            return childNode;
        }

        public string Name { get { return name; } }

        /// <summary>
        /// Builds an element in the layout the XML constructor reads back. The attributes end up in
        /// the order Name, VstSelfCalMode, VstSelfCalTempDelta despite the child appends in
        /// between, because attributes and child nodes are kept in separate collections.
        /// </summary>
        public XmlNode CreateXml(XmlDocument document, string nodeName)
        {
            XmlNode xmlNode = document.CreateElement(nodeName);

            XmlAttribute attribute = document.CreateAttribute("Name");
            attribute.Value = name;

            XmlAttribute vscMode = document.CreateAttribute("VstSelfCalMode");
            // Enum ToString writes the member name, which Enum.Parse in LoadVstSelfCalXml accepts
            // on the way back in.
            vscMode.Value = vstSelfCalMode.ToString();

            XmlAttribute vscTemp = document.CreateAttribute("VstSelfCalTempDelta");
            vscTemp.Value = vstSelfCalTempDelta.ToString();

            xmlNode.Attributes.Append(attribute);

            xmlNode.AppendChild(digitizer.CreateXml(document, "Digitizer"));
            xmlNode.AppendChild(sigGen.CreateXml(document, "SignalGenerator"));
            xmlNode.AppendChild(dcc.CreateXml(document, "DutConnectionControl"));
            xmlNode.AppendChild(switchControl.CreateXml(document, "SwitchControl"));

            xmlNode.Attributes.Append(vscMode);
            xmlNode.Attributes.Append(vscTemp);

            return xmlNode;
        }

        /// <summary>
        /// Formats each message as "configuration:element: text" and passes it to the shared log.
        /// </summary>
        private void AddError(string configurationName, XmlNode node, string error, ErrorLogForm errorLog)
        {
            errorLog.AddError(String.Format("{0}:{1}: {2}", configurationName, node.Name, error));
        }
        #endregion

        #region Miscellaneous methods
        public override String ToString()
        {
            // The name is null only after an XML load without a Name attribute.
            if (name == null) return "Unnamed Configuration";
            return name;
        }
        #endregion

        #region VST Self Cal
        private void LoadVstSelfCalXml(XmlNode node, ErrorLogForm errorLog)
        {
            // Defaults are set first, so an absent or unparsable attribute leaves a usable value
            // rather than the field type's zero.
            vstSelfCalMode = DefaultVstSelfCalMode;
            vstSelfCalTempDelta = DefaultVstSelfCalTempDelta;
            
            string sMode = XmlHelper.GetAttributeString(node, "VstSelfCalMode");
            if (sMode != null)
            {
                // This Enum.Parse overload is case-sensitive and accepts numeric text as well as
                // member names. A failure keeps the default and logs the offending text.
                try { vstSelfCalMode = (afPt_VstSelfCalMode_t)Enum.Parse(typeof(afPt_VstSelfCalMode_t), sMode); }
                catch { AddError(name, node, String.Format("Illegal value for VstSelfCalMode: {0}", sMode), errorLog); }
            }

            string sTemp = XmlHelper.GetAttributeString(node, "VstSelfCalTempDelta");
            if (sTemp != null)
            {
                try { vstSelfCalTempDelta = Convert.ToDouble(sTemp); }
                catch { AddError(name, node, String.Format("Illegal value for VstSelfCalTempDelta: {0}", sTemp), errorLog); }
            }
        }
        #endregion


        #region Digitizer Configuration

        /// <summary>
        /// The converter and the EnumText attributes supply display text for the first two members;
        /// VST carries no EnumText.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(EnumTextTypeConverter))]
        public enum DigitizerModel
        {
            [EnumText("303x Series")]
            Digitizer303x,

            [EnumText("307x Series")]
            Digitizer307x,
            
            VST,
        }

        /// <summary>
        /// Digitizer settings: a model, user-entered LO and RF strings, a frequency standard and
        /// its termination flag. The strings actually handed to a session depend on the model.
        /// </summary>
        public class DigitizerConfiguration
        {
            #region Members

            private DigitizerModel model;
            private string loUserString;
            private string rfUserString;
            private FrequencyStandard frequencyStandard;
            private bool terminateFrequencyStandard;
            #endregion

            #region Factory 
            /// <summary>
            /// Reads the Model, LO, RF, FrequencyStandard and TerminateFrequencyStandard
            /// attributes. Parse failures are logged and fall back to 303x, Internal and false. The
            /// result is null only when LO or RF is absent.
            /// </summary>
            public static DigitizerConfiguration LoadXml(string configurationName, XmlNode node, ErrorLogForm errorLog)
            {
                DigitizerModel model;
                string lo, rf, sFreqStd;
                FrequencyStandard freqStd = FrequencyStandard.Internal;
                bool terminateFrequencyStandard = false;

                
                string sModel = XmlHelper.GetAttributeString(node, "Model");
                // An absent Model means 303x, and an illegal value also leaves 303x after the
                // error is logged.
                model = DigitizerModel.Digitizer303x;
                if (sModel != null)
                {
                    try { model = (DigitizerModel)Enum.Parse(typeof(DigitizerModel), sModel); }
                    catch { AddError(configurationName, node, String.Format("Illegal value for Digitizer Model: {0}", sModel), errorLog); }
                }

                lo = XmlHelper.GetAttributeString(node, "LO");
                // Only the 303x model logs a missing LO, since LoResourceString uses the LO string
                // only for that model.
                if ((lo == null) && (model == DigitizerModel.Digitizer303x)) AddError(configurationName, node, "LO not defined", errorLog);

                rf = XmlHelper.GetAttributeString(node, "RF");
                if (rf == null) AddError(configurationName, node, "RF not defined", errorLog);

                sFreqStd = XmlHelper.GetAttributeString(node, "FrequencyStandard");
                // A missing attribute is logged twice: once here and again from the catch below,
                // because Enum.Parse throws on null.
                if (sFreqStd == null) AddError(configurationName, node, "FrequencyStandard not defined", errorLog);
                try { freqStd = (FrequencyStandard)Enum.Parse(typeof(FrequencyStandard), sFreqStd); }
                catch { AddError(configurationName, node, String.Format("Illegal value for FrequencyStandard: {0}", sFreqStd), errorLog); }


                string sTermFreqStd = XmlHelper.GetAttributeString(node, "TerminateFrequencyStandard");
                // As with FrequencyStandard, a missing value is logged twice because Boolean.Parse
                // throws on null. Boolean.Parse ignores case, so "True" and "true" both parse.
                if (sTermFreqStd == null) AddError(configurationName, node, "TerminateFrequencyStandard not defined", errorLog);

                try { terminateFrequencyStandard = Boolean.Parse(sTermFreqStd); }
                catch { AddError(configurationName, node, String.Format("Illegal value for TerminateFrequencyStandard: {0}", sTermFreqStd), errorLog); }

                // Both strings are required for every model; for example, a VST element without an
                // LO attribute returns null here.
                if ((lo != null) && (rf != null)) return new DigitizerConfiguration(model, lo, rf, freqStd, terminateFrequencyStandard);
                else return null;
            }
            #endregion

            #region Miscellaneous
       
            private static void AddError(string configurationName, XmlNode node, string error, ErrorLogForm errorLog)
            {
                errorLog.AddError(String.Format("{0}:{1}: {2}", configurationName, node.Name, error));
            }
            #endregion

            #region Constructors
            /// <summary>
            /// Stores the values unchecked; loUserString is kept even for models whose
            /// LoResourceString ignores it.
            /// </summary>
            public DigitizerConfiguration(DigitizerModel model, string loUserString, string rfUserString, FrequencyStandard frequencyStandard, bool terminateFrequencyStandard)
            {
                this.model = model;
                this.loUserString = loUserString;
                this.rfUserString = rfUserString;
                this.frequencyStandard = frequencyStandard;
                this.terminateFrequencyStandard = terminateFrequencyStandard;
            }
            #endregion

            #region Get and Set methods
            /// <summary>
            /// Raw values as loaded or constructed, before any model-based substitution.
            /// </summary>
            public DigitizerModel Model { get { return model; } }
            public string LoUserString { get { return loUserString; } }
            public string RfUserString { get { return rfUserString; } }

            /// <summary>
            /// Returns the LO resource string used in the open session call.
            /// </summary>
            public string LoResourceString 
            {
                get
                {
                    // 303x passes the user's LO string, VST uses the fixed "RFSA", and 307x gets
                    // an empty string.
                    if (model == DigitizerModel.Digitizer303x) return loUserString;
                    else if (model == DigitizerModel.VST) return "RFSA";
                    return "";
                }
            }

            /// <summary>
            /// Returns the RF resource string used in the open session call.
            /// </summary>
            public string RfResourceString { get { return RfUserString; } }

            public FrequencyStandard FrequencyStandard { get { return frequencyStandard; } }

            /// <summary>
            /// Use this to determine whether you should internally terminate the frequency standard.
            /// The public TerminateFrequencyStandard get property will always return true for VST,
            /// but it needs to leave this setting unaffected for showing in the hardware configuration dialog.  
            /// </summary>
            public bool InternalTerminateFrequencyStandard { get { return terminateFrequencyStandard; } }

            /// <summary>
            /// VST always reports true; for the other models this is the stored flag.
            /// </summary>
            public bool TerminateFrequencyStandard { get { return terminateFrequencyStandard || (model == DigitizerModel.VST); } }
            #endregion

            #region Xml Methods
            /// <summary>
            /// Writes the stored termination flag rather than the VST-forced value, so the file
            /// keeps what was chosen. The LO string is written for every model.
            /// </summary>
            public XmlNode CreateXml(XmlDocument document, string nodeName)
            {
                XmlNode xmlNode = document.CreateElement(nodeName);

                XmlAttribute attribute = document.CreateAttribute("Model");
                attribute.Value = model.ToString();
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("LO");
                attribute.Value = loUserString;
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("RF");
                attribute.Value = rfUserString;
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("FrequencyStandard");
                attribute.Value = frequencyStandard.ToString();
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("TerminateFrequencyStandard");
                attribute.Value = terminateFrequencyStandard.ToString();
                xmlNode.Attributes.Append(attribute);

                return xmlNode;
            }
            #endregion

            #region Miscellaneous methods
            /// <summary>
            /// Joins the LO and RF strings with ";". With RF "rf1": 303x with LO "lo1" gives
            /// "lo1;rf1", VST gives "RFSA;rf1", and 307x gives ";rf1".
            /// </summary>
            public string GetResourceString()
            {
                return String.Format("{0};{1}", LoResourceString, RfResourceString);
            }

            public override string ToString()
            {
                string termFreqStd = "";
                // VST omits the termination text because its effective value is always true. For
                // example, a 303x entry shows "lo1;rf1, Internal, Unterminated".
                if (model != DigitizerModel.VST) termFreqStd = ", " + (terminateFrequencyStandard ? "Terminated" : "Unterminated");
                return String.Format("{0}, {1}{2}", GetResourceString(), frequencyStandard, termFreqStd);
            }
            #endregion
        }
        #endregion


        #region Signal Generator Configuration

        /// <summary>
        /// Display text comes from the converter and EnumText attributes for the first two members
        /// only.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(EnumTextTypeConverter))]
        public enum SigGenModel
        {
            [EnumText("302x Series")]
            SigGen302x,

            [EnumText("305x/332x Series")]
            SigGen305x,

            VST,
        }

        /// <summary>
        /// Signal generator settings in the same shape as the digitizer, plus an Arb string that
        /// the 305x model joins into its RF resource string.
        /// </summary>
        public class SigGenConfiguration
        {
            #region Member
            private SigGenModel model;
            private string loUserString;
            private string rfUserString;
            private string arbUserString;
            private FrequencyStandard frequencyStandard;
            private bool terminateFrequencyStandard;
            #endregion

            #region Factory 
            /// <summary>
            /// Follows the digitizer loader's pattern, with an extra Arb attribute. Parse failures
            /// fall back to 302x, Internal and false.
            /// </summary>
            public static SigGenConfiguration LoadXml(string configurationName, XmlNode node, ErrorLogForm errorLog)
            {
                SigGenModel model;
                string lo, rf, arb, sFreqStd;
                FrequencyStandard freqStd = FrequencyStandard.Internal;
                bool terminateFrequencyStandard = false;

                string sModel = XmlHelper.GetAttributeString(node, "Model");
                // An absent or illegal Model leaves 302x.
                model = SigGenModel.SigGen302x;
                if (sModel != null)
                {
                    try { model = (SigGenModel)Enum.Parse(typeof(SigGenModel), sModel); }
                    catch { AddError(configurationName, node, String.Format("Illegal value for Signal Generator Model: {0}", sModel), errorLog); }
                }

                lo = XmlHelper.GetAttributeString(node, "LO");
                // Only 302x logs a missing LO, matching LoResourceString, which uses LO only for
                // that model.
                if ((lo == null) && (model == SigGenModel.SigGen302x)) AddError(configurationName, node, "LO not defined", errorLog);
                
                rf = XmlHelper.GetAttributeString(node, "RF");
                if (rf == null) AddError(configurationName, node, "RF not defined", errorLog);

                arb = XmlHelper.GetAttributeString(node, "Arb");
                // A missing Arb is logged only for 305x, because only the 305x RfResourceString
                // appends it.
                if ((arb == null) && (model == SigGenModel.SigGen305x)) AddError(configurationName, node, "ARB not defined", errorLog);

                sFreqStd = XmlHelper.GetAttributeString(node, "FrequencyStandard");
                if (sFreqStd == null) AddError(configurationName, node, "FrequencyStandard not defined", errorLog);
                // A missing attribute is logged twice, here and in the catch, because Enum.Parse
                // throws on null.
                try { freqStd = (FrequencyStandard)Enum.Parse(typeof(FrequencyStandard), sFreqStd); }
                catch { AddError(configurationName, node, String.Format("Illegal value for FrequencyStandard: {0}", sFreqStd), errorLog); }

                string sTermFreqStd = XmlHelper.GetAttributeString(node, "TerminateFrequencyStandard");
                if (sTermFreqStd == null) AddError(configurationName, node, "TerminateFrequencyStandard not defined", errorLog);

                // A null value is logged twice as well; parsing ignores case.
                try { terminateFrequencyStandard = Boolean.Parse(sTermFreqStd); }
                catch { AddError(configurationName, node, String.Format("Illegal value for TerminateFrequencyStandard: {0}", sTermFreqStd), errorLog); }

                // LO and RF decide the result for every model; a missing Arb still yields an
                // object whose arbUserString is null.
                if ((lo != null) && (rf != null)) return new SigGenConfiguration(model, lo, rf, arb, freqStd, terminateFrequencyStandard);
                else return null;

            }
            #endregion
       
            #region Miscellaneous

            private static void AddError (string configurationName, XmlNode node, string error, ErrorLogForm errorLog)
            {
                errorLog.AddError(String.Format("{0}:{1}: {2}", configurationName, node.Name, error));
            }
            #endregion

            #region Constructors
            public SigGenConfiguration(SigGenModel model, string loUserString, string rfUserString, string arbUserString, FrequencyStandard frequencyStandard, bool terminateFrequencyStandard)
            {
                this.model = model;
                this.loUserString = loUserString;
                this.rfUserString = rfUserString;
                this.arbUserString = arbUserString;
                this.frequencyStandard = frequencyStandard;
                this.terminateFrequencyStandard = terminateFrequencyStandard;
            }
            #endregion
    
            #region Get and Set methods
            public SigGenModel Model { get { return model; } }
            public string LoUserString { get { return loUserString; } }
            public string RfUserString { get { return rfUserString; } }
            public string ArbUserString { get { return arbUserString; } }

            /// <summary>
            /// Returns the LO resource string used in the open session call.
            /// </summary>
            public string LoResourceString
            {
                get
                {
                    // 302x uses the user's LO string, VST the fixed "RFSG", and 305x an empty
                    // string.
                    if (model == SigGenModel.SigGen302x) return loUserString;
                    else if (model == SigGenModel.VST) return "RFSG";
                    return "";
                }
            }

            /// <summary>
            /// Returns the RF resource string used in the open session call.
            /// </summary>
            public string RfResourceString
            {
                get
                {
                    // For 305x, RF "rf1" and Arb "arb1" give "rf1;arb1", so GetResourceString
                    // yields ";rf1;arb1".
                    if ((model == SigGenModel.SigGen302x) || (model == SigGenModel.VST)) return rfUserString;
                    else return String.Format("{0};{1}", rfUserString, arbUserString);
                }
            }

            public FrequencyStandard FrequencyStandard { get { return frequencyStandard; } }
            
            /// <summary>
            /// Use this to determine whether you should internally terminate the frequency standard.
            /// The public TerminateFrequencyStandard get property will always return true for VST,
            /// but it needs to leave this setting unaffected for showing in the hardware configuration dialog.  
            /// </summary>
            public bool InternalTerminateFrequencyStandard { get { return terminateFrequencyStandard; } }

            /// <summary>
            /// VST always reports true; the other models return the stored flag.
            /// </summary>
            public bool TerminateFrequencyStandard { get { return terminateFrequencyStandard || (model == SigGenModel.VST); } }
            #endregion

            #region Xml Methods
            /// <summary>
            /// Writes every string, including Arb for models that ignore it, and the stored
            /// termination flag rather than the effective one.
            /// </summary>
            public XmlNode CreateXml(XmlDocument document, string nodeName)
            {
                XmlNode xmlNode = document.CreateElement(nodeName);

                XmlAttribute attribute = document.CreateAttribute("Model");
                attribute.Value = model.ToString();
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("LO");
                attribute.Value = loUserString;
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("RF");
                attribute.Value = rfUserString;
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("Arb");
                attribute.Value = arbUserString;
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("FrequencyStandard");
                attribute.Value = frequencyStandard.ToString();
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("TerminateFrequencyStandard");
                attribute.Value = terminateFrequencyStandard.ToString();
                xmlNode.Attributes.Append(attribute);
           
                return xmlNode;
            }
            #endregion
               
            #region Miscellaneous methods
            public string GetResourceString()
            {
                return String.Format("{0};{1}", LoResourceString, RfResourceString);
            }

            public override string ToString()
            {
                string termFreqStd = "";
                // VST leaves out the termination text, as the digitizer does, because its
                // effective value is always true.
                if (model != SigGenModel.VST) termFreqStd = ", " + (terminateFrequencyStandard ? "Terminated" : "Unterminated");
                return String.Format("{0}, {1}{2}", GetResourceString(), frequencyStandard, termFreqStd);
            }
            #endregion
        }
        #endregion

 
        #region Dcc Configuration

        /// <summary>
        /// Settings for the DutConnectionControl element: a library path, a resource string and an
        /// external address source.
        /// </summary>
        public class DccConfiguration
        {
            #region Members
            private string dllPath;
            private string resourceString;
            private afPt_DccCtrlExtAddrSource_t dccExtAddressSource;
            #endregion

            #region Factory
            /// <summary>
            /// All three attributes must be present for a non-null result. A DccExtAddressSource
            /// that is present but illegal is logged, falls back to ContinuousCopy, and an object
            /// is still returned.
            /// </summary>
            public static DccConfiguration LoadXml(string configurationName, XmlNode node, ErrorLogForm errorLog)
            {
                string dllPath, resource;
                afPt_DccCtrlExtAddrSource_t extAddrSource = afPt_DccCtrlExtAddrSource_t.afPt_DccCtrlExtAddrSourceContinuousCopy;

                dllPath = XmlHelper.GetAttributeString(node, "DllPath");
                if (dllPath == null) AddError(configurationName, node, "DllPath not defined", errorLog);

                resource = XmlHelper.GetAttributeString(node, "ResourceString");
                if (resource == null) AddError(configurationName, node, "ResourceString not defined", errorLog);

                string sExtAddrSource = XmlHelper.GetAttributeString(node, "DccExtAddressSource");
                // A missing value is logged twice, here and in the catch below, because Enum.Parse
                // throws on null.
                if (sExtAddrSource == null) AddError(configurationName, node, "DccExtAddressSource not defined", errorLog);
                try { extAddrSource = (afPt_DccCtrlExtAddrSource_t)Enum.Parse(typeof(afPt_DccCtrlExtAddrSource_t), sExtAddrSource); }
                catch { AddError(configurationName, node, String.Format("Illegal value for DccExtAddressSource: {0}", sExtAddrSource), errorLog); }

                if ((dllPath != null) && (resource != null) && (sExtAddrSource != null)) return new DccConfiguration(dllPath, resource, extAddrSource);
                else return null;
            }
            #endregion

            #region Miscellaneous

            private static void AddError(string configurationName, XmlNode node, string error, ErrorLogForm errorLog)
            {
                errorLog.AddError(String.Format("{0}:{1}: {2}", configurationName, node.Name, error));
            }
            #endregion

            #region Constructors
            public DccConfiguration(string dllPath, string resourceString, afPt_DccCtrlExtAddrSource_t dccExtAddressSource)
            {
                this.dllPath = dllPath;
                this.resourceString = resourceString;
                this.dccExtAddressSource = dccExtAddressSource;
            }
            #endregion

            #region Get and Set methods
            public string DllPath { get { return dllPath; } }
            public string ResourceString { get { return resourceString; } }
            public afPt_DccCtrlExtAddrSource_t DccCtrlExtAddrSource { get { return dccExtAddressSource; } }
            #endregion

            #region Xml Methods
            public XmlNode CreateXml(XmlDocument document, string nodeName)
            {
                XmlNode xmlNode = document.CreateElement(nodeName);

                XmlAttribute attribute = document.CreateAttribute("DllPath");
                attribute.Value = dllPath;
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("ResourceString");
                attribute.Value = resourceString;
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("DccExtAddressSource");
                attribute.Value = dccExtAddressSource.ToString();
                xmlNode.Attributes.Append(attribute);

                return xmlNode;
            }
            #endregion

            #region Miscellaneous methods
            public override string ToString()
            {
                // The address source goes through TypeConversion.ConvertTypeToDisplayString rather
                // than plain ToString.
                return String.Format("{0}, {1}, {2}", dllPath, resourceString, TypeConversion.ConvertTypeToDisplayString(dccExtAddressSource));
            }
            #endregion
        }
        #endregion


        #region Switch Control Configuration

        /// <summary>
        /// Switch controller settings. When useSwitchControl is false, the strings are kept and
        /// written to XML but not shown by ToString.
        /// </summary>
        public class SwitchControlConfiguration
        {
            #region Member
            private bool useSwitchControl;
            private string dllPath;
            private string resourceString;
            #endregion

            #region Factory
            public static SwitchControlConfiguration LoadXml(string configurationName, XmlNode node, ErrorLogForm errorLog)
            {
                bool useSw = false;
                string dllPath, resource;

                string sUseSwitchControl = XmlHelper.GetAttributeString(node, "UseSwitchControl");
                // This is an exact, case-sensitive match: only "true" enables switch control, so
                // "True" or "1" leave it off, as does an absent attribute.
                if (sUseSwitchControl != null) useSw = (sUseSwitchControl == "true");

                dllPath = XmlHelper.GetAttributeString(node, "DllPath");
                // Missing DllPath and ResourceString values are logged even when switch control is
                // disabled.
                if (dllPath == null) AddError(configurationName, node, "DllPath not defined", errorLog);

                resource = XmlHelper.GetAttributeString(node, "ResourceString");
                if (resource == null) AddError(configurationName, node, "ResourceString not defined", errorLog);

                // The object is built when UseSwitchControl is not "true" even if a path or resource
                // string is missing, so a disabled switch controller can carry null strings. When
                // the flag is on, both strings must be present, or the method returns null.
                if (!useSw || ((dllPath != null) && (resource != null))) return new SwitchControlConfiguration(useSw, dllPath, resource);
                else return null;
            }
            #endregion

            #region Miscellaneous
            private static void AddError(string configurationName, XmlNode node, string error, ErrorLogForm errorLog)
            {
                errorLog.AddError(String.Format("{0}:{1}: {2}", configurationName, node.Name, error));
            }
            #endregion

            #region Constructors
            public SwitchControlConfiguration(bool useSwitchControl, string dllPath, string resourceString)
            {
                this.useSwitchControl = useSwitchControl;
                this.dllPath = dllPath;
                this.resourceString = resourceString;
            }
            #endregion

            #region Get and Set methods
            public bool UseSwitchControl { get { return useSwitchControl; } }
            public string DllPath { get { return dllPath; } }
            public string ResourceString { get { return resourceString; } }
            #endregion

            #region Xml Methods
            public XmlNode CreateXml(XmlDocument document, string nodeName)
            {
                XmlNode xmlNode = document.CreateElement(nodeName);

                XmlAttribute attribute = document.CreateAttribute("UseSwitchControl");
                // Writes lowercase text so that the exact "true" comparison in LoadXml reads the
                // value back correctly.
                attribute.Value = (useSwitchControl ? "true" : "false");
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("DllPath");
                attribute.Value = dllPath;
                xmlNode.Attributes.Append(attribute);

                attribute = document.CreateAttribute("ResourceString");
                attribute.Value = resourceString;
                xmlNode.Attributes.Append(attribute);

                return xmlNode;
            }
            #endregion

            #region Miscellaneous methods
            public override string ToString()
            {
                // A disabled controller shows "(None)" whatever strings are stored.
                if (useSwitchControl) return String.Format("{0}, {1}", dllPath, resourceString);
                else return "(None)";
            }
            #endregion
        }
        #endregion
    }

}
