namespace Fenmenia.PXI.Maestro.UI
{
  using System.Xml;

  /// <summary>
  /// The TestControlSettings class is simply to contain the settings data.
  /// </summary>
  public class TestControlSettings
  {
    /// <summary>
    /// Initializes a new instance of the TestControlSettings class.
    /// </summary>
    internal TestControlSettings() : this(null, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the TestControlSettings class.
    /// </summary>
    /// <param name="useTestControl">The use test control.</param>
    /// <param name="testControlDllName">The test control DLL name.</param>
    /// <param name="testControlResourceString">The test control resource string.</param>
    /// <param name="forceAbortOnError">if set to <c>true</c> [force abort on error].</param>
    internal TestControlSettings(bool useTestControl, string testControlDllName, string testControlResourceString, bool forceAbortOnError)
    {
      // Only the XML constructor below applies defaults; this one stores all four values exactly
      // as given.
      this.useTestControl = useTestControl;
      this.testControlDllName = testControlDllName;
      this.testControlResourceString = testControlResourceString;
      this.forceAbortOnError = forceAbortOnError;
    }

    /// <summary>
    /// Initializes a new instance of the TestControlSettings class.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="errorLog">The error log.</param>
    public TestControlSettings(XmlNode node, ErrorLogForm errorLog)
    {
      string tempString = null;

      // A null node leaves every setting at its default: test control off, no DLL or resource
      // string, and no forced abort on error.
      if (node != null)
      {
        // A missing attribute keeps the default false. Any value other than exactly "true",
        // including "True" or "1", reads as false.
        tempString = XmlHelper.GetAttributeString(node, "UseTestControl");
        if (tempString != null)
          useTestControl = (tempString == "true");

        // An empty attribute becomes null, so callers only need a null check to tell that no DLL
        // is configured.
        testControlDllName = XmlHelper.GetAttributeString(node, "TestControlDllName");
        if (testControlDllName == "")
          testControlDllName = null;

        testControlResourceString = XmlHelper.GetAttributeString(node, "TestControlResourceString");
        if (testControlResourceString == "")
          testControlResourceString = null;

        tempString = XmlHelper.GetAttributeString(node, "ForceAbortOnError");
        if (tempString != null)
          forceAbortOnError = (tempString == "true");
      }
    }

    /// <summary>
    /// Gets a value indicating whether [use test control].
    /// </summary>
    /// <value><c>true</c> if [use test control]; otherwise, <c>false</c>.</value>
    public bool UseTestControl
    {
      get
      {
        return useTestControl;
      }
    }

    /// <summary>
    /// Gets the name of the test control DLL.
    /// </summary>
    /// <value>The name of the test control DLL.</value>
    public string TestControlDllName
    {
      get
      {
        return testControlDllName;
      }
    }

    /// <summary>
    /// Gets the test control resource string.
    /// </summary>
    /// <value>The test control resource string.</value>
    public string TestControlResourceString
    {
      get
      {
        return testControlResourceString;
      }
    }

    /// <summary>
    /// Gets a value indicating whether [force abort on error].
    /// </summary>
    /// <value><c>true</c> if [force abort on error]; otherwise, <c>false</c>.</value>
    public bool ForceAbortOnError
    {
      get
      {
        return forceAbortOnError;
      }
    }

    /// <summary>
    /// Creates the XML.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="nodeName">Name of the node.</param>
    /// <returns></returns>
    public XmlNode CreateXml(XmlDocument document, string nodeName)
    {
      // Booleans are written as the lowercase "true"/"false" that the XML constructor compares
      // against, so a save followed by a load keeps them.
      XmlNode node = document.CreateElement(nodeName);

      XmlAttribute attribute = document.CreateAttribute("UseTestControl");
      attribute.Value = (useTestControl ? "true" : "false");
      node.Attributes.Append(attribute);

      attribute = document.CreateAttribute("TestControlDllName");
      attribute.Value = testControlDllName;
      node.Attributes.Append(attribute);

      attribute = document.CreateAttribute("TestControlResourceString");
      attribute.Value = testControlResourceString;
      node.Attributes.Append(attribute);

      attribute = document.CreateAttribute("ForceAbortOnError");
      attribute.Value = (forceAbortOnError ? "true" : "false");
      node.Attributes.Append(attribute);

      return node;
    }

    /// <summary>
    /// These fields are set only by the constructors, so an instance never changes after it is
    /// built.
    /// </summary>
    private bool useTestControl;
    private string testControlDllName;
    private string testControlResourceString;
    private bool forceAbortOnError;
  }
}
