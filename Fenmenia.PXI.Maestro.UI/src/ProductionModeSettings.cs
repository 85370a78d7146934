/*
 * Holds the production-mode display, DUT grouping and fixture options as read-only values. They
 * are loaded from the attributes of one XML element and written back to one by CreateXml. The XML
 * constructor starts from the field initializers and overwrites only the attributes that are
 * present, so a missing attribute keeps its default. CreateXml writes every field using enum
 * names, decimal numbers and lowercase "true"/"false", which is the exact form the constructor
 * reads back. The internal constructors build instances either from explicit values or, in the
 * parameterless case, from a null node so that every default applies.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;

using Fenmenia.PXI.Maestro.UI.Common;


namespace Fenmenia.PXI.Maestro.UI
{
    public class ProductionModeSettings
    {
        #region Public Enum:

        /// <summary>
        /// CreateXml writes the member names, not the EnumText captions, and the XML constructor
        /// parses those names back, so renaming a member breaks saved settings while changing a
        /// caption does not.
        /// </summary>
        [TypeConverter(typeof(EnumTextTypeConverter))]
        public enum DisplayModeType
        {
            /// <summary>
            /// Display summary results only - by Test Group
            /// </summary>
            [EnumText("Summary - Test Group")]
            TestGroup,
            /// <summary>
            /// Display summary results only - by Test Point
            /// </summary>
            [EnumText("Summary - Test Point")]
            TestPoint,
            /// <summary>
            /// Display summary results only - by Test Group and Test Point
            /// </summary>
            [EnumText("Summary - Test Group & Test Point")]
            TestGroupAndPoint,
            /// <summary>
            /// Display detailed results by Test Point
            /// </summary>
            [EnumText("All Results")]
            Result
        }
        #endregion

        #region Private Data Members
        /// <summary>
        /// These initializers are the values kept for any attribute absent from the XML node, and
        /// the only values a parameterless instance has.
        /// </summary>
        private DisplayModeType displayMode = DisplayModeType.TestPoint;
        private uint maxRecentDutCount = 50;
        private bool showOnlyFailedResults;
        private bool showRecentDutDetails = true;
        private bool showRecentDutUserProperties;
        private bool autoScrollResults = true;
        private bool displaySerialNumber;
        private bool clearResultsOnRetry;
        private bool enablePingPongMode;
        private bool useNumDutsPerGroup;
        private uint numDutsPerGroup = 1;
        private uint numDutGroups = 2;
        private bool includeDisabledDuts;
        private bool useAutoStart;
        private string fixtureControlDllName;
        private string fixtureControlResourceString;
        #endregion

        #region Internal Constructors
        /// <summary>
        /// The two nulls select the XML constructor, whose null-node check skips all parsing, so
        /// every field keeps its initializer.
        /// </summary>
        internal ProductionModeSettings()
            : this(null, null)
        { }

        /// <summary>
        /// Copies each argument exactly as given, with no range checks. Zero counts are kept, and
        /// so are empty fixture strings, unlike the XML constructor, which turns empty fixture
        /// strings into null.
        /// </summary>
        internal ProductionModeSettings(DisplayModeType displayMode, uint recentDutCount, bool showOnlyFailedResults,
                                        bool showRecentDutDetails, bool showRecentDutUserProperties, bool autoScrollResults,
                                        bool displaySerialNumber, 
                                        bool clearResultsOnRetry, bool enablePingPongMode,
                                        bool useNumDutsPerGroup, uint numDutsPerGroup, uint numDutGroups, 
                                        bool includeDisabledDuts, bool useAutoStart,
                                        string fixtureControlDllName, string fixtureControlResourceString)
        {
            this.displayMode = displayMode;
            this.maxRecentDutCount = recentDutCount;
            this.showOnlyFailedResults = showOnlyFailedResults;
            this.showRecentDutDetails = showRecentDutDetails;
            this.showRecentDutUserProperties = showRecentDutUserProperties;
            this.autoScrollResults = autoScrollResults;
            this.displaySerialNumber = displaySerialNumber;
            this.clearResultsOnRetry = clearResultsOnRetry;
            this.enablePingPongMode = enablePingPongMode;
            this.useNumDutsPerGroup = useNumDutsPerGroup;
            this.numDutsPerGroup = numDutsPerGroup;
            this.numDutGroups = numDutGroups;
            this.includeDisabledDuts = includeDisabledDuts;
            this.useAutoStart = useAutoStart;
            this.fixtureControlDllName = fixtureControlDllName;
            this.fixtureControlResourceString = fixtureControlResourceString;
        }

        #endregion

        #region Public Constructor

        /// <summary>
        /// Constructor that builds the process mode object from its XML description
        /// </summary>
        /// <param name="node">The xmlNode containing the object description</param>
        /// <param name="errorLog">An optionally created Error log to report any errors detected during the XML build</param>
        public ProductionModeSettings(XmlNode node, ErrorLogForm errorLog = null)
        {
            string tmpString = null;


            // With a null node nothing is read and the object keeps all of its defaults.
            if (node != null)
            {
                tmpString = XmlHelper.GetAttributeString(node, "DisplayMode");
                if (tmpString != null)
                {
                    // Enum.Parse is case-sensitive here and throws on an unknown name; the empty
                    // catch then keeps the default TestPoint. For example "Result" selects Result,
                    // while "result" or the caption "All Results" leave TestPoint.
                    try
                    {
                        this.displayMode = (DisplayModeType)Enum.Parse(typeof(DisplayModeType), tmpString);
                    }
                    catch
                    {
                    }
                }

                tmpString = XmlHelper.GetAttributeString(node, "MaxRecentDutCount");
                if (tmpString != null)
                {
                    // uint.TryParse writes 0 to its out argument when parsing fails, so a present
                    // but bad value such as "-5" or "abc" sets the count to 0 rather than keeping
                    // 50.
                    uint.TryParse(tmpString, out this.maxRecentDutCount);
                }

                tmpString = XmlHelper.GetAttributeString(node, "ShowOnlyFailedResults");
                if (tmpString != null)
                {
                    // Only the exact lowercase "true" sets the flag. Any other present value, such
                    // as "True" or "1", clears it.
                    this.showOnlyFailedResults = (tmpString == "true");
                }

                tmpString = XmlHelper.GetAttributeString(node, "ShowRecentDutDetails");
                if (tmpString != null)
                {
                    // The default here is true, so an attribute like "True" or "yes" turns the
                    // details off, because only the exact string "true" counts.
                    this.showRecentDutDetails = (tmpString == "true");
                }

                tmpString = XmlHelper.GetAttributeString(node, "ShowRecentDutUserProperties");
                if (tmpString != null)
                {
                    this.showRecentDutUserProperties = (tmpString == "true");
                }

                tmpString = XmlHelper.GetAttributeString(node, "AutoScrollResults");
                if (tmpString != null)
                {
                    // As with the recent-DUT details, the default is true and any present value
                    // other than "true" turns auto-scrolling off.
                    this.autoScrollResults = (tmpString == "true");
                }

                tmpString = XmlHelper.GetAttributeString(node, "DisplaySerialNumber");
                if (tmpString != null)
                {
                    this.displaySerialNumber = (tmpString == "true");
                }

                tmpString = XmlHelper.GetAttributeString(node, "ClearResultsOnRetry");
                if (tmpString != null)
                {
                    this.clearResultsOnRetry = (tmpString == "true");
                }

                tmpString = XmlHelper.GetAttributeString(node, "EnablePingPongMode");
                if (tmpString != null)
                {
                    this.enablePingPongMode = (tmpString == "true");
                }

                tmpString = XmlHelper.GetAttributeString(node, "UseNumDutsPerGroup");
                if (tmpString != null)
                {
                    this.useNumDutsPerGroup = (tmpString == "true");
                }

                tmpString = XmlHelper.GetAttributeString(node, "NumDutsPerGroup");
                if (tmpString != null)
                {
                    // A failed parse stores 0 here, not the default of 1.
                    uint.TryParse(tmpString, out this.numDutsPerGroup);
                }

                tmpString = XmlHelper.GetAttributeString(node, "NumDutGroups");
                if (tmpString != null)
                {
                    // A failed parse stores 0 groups instead of the default 2.
                    uint.TryParse(tmpString, out this.numDutGroups);
                }

                tmpString = XmlHelper.GetAttributeString(node, "IncludeDisabledDuts");
                if (tmpString != null)
                {
                    this.includeDisabledDuts = (tmpString == "true");
                }
                tmpString = XmlHelper.GetAttributeString(node, "UseAutoStart");
                if (tmpString != null)
                {
                    this.useAutoStart = (tmpString == "true");
                }


                // An empty attribute value is stored as null, so after loading from XML these two
                // fields are never the empty string.
                this.fixtureControlDllName = XmlHelper.GetAttributeString(node, "FixtureControlDllName");
                if(this.fixtureControlDllName == "")
                    this.fixtureControlDllName = null;

                this.fixtureControlResourceString = XmlHelper.GetAttributeString(node, "FixtureControlResourceString");
                if(this.fixtureControlResourceString == "")
                    this.fixtureControlResourceString = null;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// None of the properties has a setter, so the values are fixed once a constructor returns;
        /// changing a setting means building a new instance.
        /// </summary>
        public DisplayModeType DisplayMode
        {
            get { return this.displayMode; }
        }

        public uint MaxRecentDutCount
        {
            get { return this.maxRecentDutCount; }
        }

        public bool ShowOnlyFailedResults
        {
            get { return this.showOnlyFailedResults; }
        }

        public bool ShowRecentDutDetails
        {
            get { return this.showRecentDutDetails; }
        }

        public bool ShowRecentDutUserProperties
        {
            get { return this.showRecentDutUserProperties; }
        }
        public bool AutoScrollResults
        {
            get { return this.autoScrollResults; }
        }

        public bool DisplaySerialNumber
        {
            get { return this.displaySerialNumber; }
        }

        public bool ClearResultsOnRetry
        {
            get { return this.clearResultsOnRetry; }
        }

        public bool EnablePingPongMode
        {
            get { return this.enablePingPongMode; }
        }

        public bool UseNumDutsPerGroup
        {
            get { return this.useNumDutsPerGroup; }
        }

        public uint NumDutsPerGroup
        {
            get { return this.numDutsPerGroup; }
        }

        public uint NumDutGroups
        {
            get { return this.numDutGroups; }
        }

        public bool IncludeDisabledDuts
        {
            get { return this.includeDisabledDuts; }
        }

        public bool UseAutoStart
        {
            get
            {
                return this.useAutoStart;
            }
        }

        /// <summary>
        /// Null when the XML attribute was empty; an instance built by the value constructor may
        /// hold null or an empty string.
        /// </summary>
        public string FixtureControlDllName
        {
            get { return this.fixtureControlDllName; }
        }

        public string FixtureControlResourceString
        {
            get { return this.fixtureControlResourceString; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Creates an XmlNode representing this object
        /// </summary>
        /// <param name="document">The document to use as the creator of the xmlNode</param>
        /// <param name="nodeName">The name to use for the node</param>
        /// <returns>The created Xml Node</returns>
        public XmlNode CreateXml(XmlDocument document, string nodeName)
        {
            // The element is created by the document but not inserted into it, so the caller must
            // append the returned node. Every field is written on each call, defaults included.
            XmlNode node = document.CreateElement(nodeName);
            XmlAttribute attribute;

            attribute = document.CreateAttribute("DisplayMode");
            // Writes the member name, for example "TestGroupAndPoint" rather than its caption,
            // which is the form Enum.Parse in the XML constructor accepts.
            attribute.Value = this.displayMode.ToString();
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("MaxRecentDutCount");
            attribute.Value = this.maxRecentDutCount.ToString();
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("ShowOnlyFailedResults");
            // Literal lowercase strings are used because the constructor compares against "true"
            // exactly. bool.ToString would give "True", which would read back as false.
            attribute.Value = (this.showOnlyFailedResults?"true":"false");
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("ShowRecentDutDetails");
            attribute.Value = (this.showRecentDutDetails ? "true" : "false");
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("ShowRecentDutUserProperties");
            attribute.Value = (this.showRecentDutUserProperties ? "true" : "false");
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("AutoScrollResults");
            attribute.Value = (this.autoScrollResults ? "true" : "false");
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("DisplaySerialNumber");
            attribute.Value = (this.displaySerialNumber ? "true" : "false");
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("ClearResultsOnRetry");
            attribute.Value = (this.clearResultsOnRetry ? "true" : "false");
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("EnablePingPongMode");
            attribute.Value = (this.enablePingPongMode ? "true" : "false");
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("UseNumDutsPerGroup");
            attribute.Value = (this.useNumDutsPerGroup ? "true" : "false");
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("NumDutsPerGroup");
            // Written as a plain decimal number, the form uint.TryParse in the constructor reads
            // back.
            attribute.Value = this.numDutsPerGroup.ToString();
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("NumDutGroups");
            attribute.Value = this.numDutGroups.ToString();
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("IncludeDisabledDuts");
            attribute.Value = (this.includeDisabledDuts ? "true" : "false");
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("UseAutoStart");
            attribute.Value = (this.useAutoStart ? "true" : "false");
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("FixtureControlDllName");
            // The fixture strings are written even when they are null.
            attribute.Value = this.fixtureControlDllName;
            node.Attributes.Append(attribute);

            attribute = document.CreateAttribute("FixtureControlResourceString");
            attribute.Value = this.fixtureControlResourceString;
            node.Attributes.Append(attribute);

            return node;   
        }
        #endregion

    }
}
