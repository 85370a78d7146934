/*
 * RegistryModule holds a module name and the XML, GUI and DLL path strings stored as values under
 * a registry subkey of that name. It can be built empty, from a name, as a renamed copy, or by
 * reading an existing subkey, and Store writes it back. Program starts the main form, passing
 * whether "/withsystem" was given, and offers a helper that shows an exception chain in an error
 * box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CustomDllManager
{
    public class RegistryModule
    {
        private String moduleName;
        private String xmlFile;
        private String guiFile;
        private String dllFile;

        public RegistryModule()
        {
            moduleName = "";
            xmlFile = "";
            guiFile = "";
            dllFile = "";
        }

        public RegistryModule(String name)
            : this()
        {
            // Every named instance is checked here, because the other named constructors chain
            // through this one.
            if (String.IsNullOrEmpty(name))
                throw new ApplicationException("Invalid subkey name");
            moduleName = name;
        }

        public RegistryModule(String name, RegistryModule other)
            : this(name)
        {
            // The name stays read-only, so renaming is done by copying the paths into a new
            // instance under another name.
            dllFile = other.dllFile;
            guiFile = other.guiFile;
            xmlFile = other.xmlFile;
        }

        public RegistryModule(RegistryKey root, String name)
            : this(name)
        {
            // The subkey is opened read-only, and a missing subkey is an error.
            RegistryKey subKey = root.OpenSubKey(name);
            if (subKey == null)
                throw new ApplicationException("Failed to open subkey: "+name);

            List<String> names = new List<String>();
            names.AddRange(subKey.GetValueNames());

            // Missing values become "", matching the default constructor, and present values are
            // turned into text with ToString.
            xmlFile = (names.Contains(XmlFileKey) ? subKey.GetValue(XmlFileKey).ToString() : "");
            guiFile = (names.Contains(GuiFileKey) ? subKey.GetValue(GuiFileKey).ToString() : "");
            dllFile = (names.Contains(DllFileKey) ? subKey.GetValue(DllFileKey).ToString() : "");
        }

        public bool Equals(RegistryModule other)
        {
            // String == compares ordinally and case-sensitively, so paths differing only in case
            // are unequal.
            if (object.ReferenceEquals(this, other)) return true;
            return (
                (moduleName == other.moduleName) &&
                (dllFile == other.dllFile) &&
                (guiFile == other.guiFile) &&
                (xmlFile == other.xmlFile)
                );
        }

        public void Store(RegistryKey root)
        {
            //Save this entry to the registry
            RegistryKey subKey = root.CreateSubKey(moduleName);
            if (subKey == null)
                throw new ApplicationException("Failed to open subkey: " + moduleName);
            subKey.SetValue(XmlFileKey, xmlFile);
            subKey.SetValue(GuiFileKey, guiFile);
            subKey.SetValue(DllFileKey, dllFile);
        }

        #region Properties
        public string Name
        {
            get { return moduleName; }
        }

        public string ConfigFile
        {
            get { return xmlFile; }
            set { xmlFile = value; }
        }

        public string GuiFile
        {
            get { return guiFile; }
            set { guiFile = value; }
        }

        public string DllFile
        {
            get { return dllFile; }
            set { dllFile = value; }
        }
        #endregion 

        #region Constants

        private static String XmlFileKey = "XML";
        private static String GuiFileKey = "GUI";
        private static String DllFileKey = "DLL";

        #endregion 
    }

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool withSystem = false;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //check for commandline arguments
            if (1 == args.Length)
            {
                //withsystem
                withSystem = (args[0] == "/withsystem");
            }
            Application.Run(new MainForm(withSystem));
        }

        #region Public methods

        public static void ReportException(String title, Exception ex)
        {
            StringBuilder fullMessage = new StringBuilder(title);
            fullMessage.AppendLine();
            // The top message is always added; inner messages are appended one per line in nesting
            // order, and empty ones are skipped.
            fullMessage.AppendLine(ex.Message);
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                if (!String.IsNullOrEmpty(ex.Message))
                    fullMessage.AppendLine(ex.Message);
            }
            MessageBox.Show(fullMessage.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion
    }
}
