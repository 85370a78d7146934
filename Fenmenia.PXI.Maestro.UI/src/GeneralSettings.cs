using System;
using System.ComponentModel.Design;
using System.Xml;
using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Holds the general user settings. The boolean flags round-trip through an XML node, while the
    /// developer password lives only in the registry under HKEY_LOCAL_MACHINE and is never written
    /// to the XML.
    /// </summary>
    public class GeneralSettings
    {
        static readonly string passwordRegistryKey = @"Software\Fenmenia\PXIMaestro";
        /// <summary>
        /// Registry.GetValue and Registry.SetValue need the full path including the hive, but
        /// OpenSubKey on Registry.LocalMachine needs the relative path, so both forms exist. Change
        /// them together or reads, writes and deletes will address different keys.
        /// </summary>
        static readonly string passwordRegistryKeyFull = @"HKEY_LOCAL_MACHINE\" + passwordRegistryKey;
        static readonly string passwordRegistryValue = "DeveloperPassword";
        
        // backing fields
        bool expandAllOnLoad;
        bool outputAllSettings;
        bool copyAllSettings;
        /// <summary>
        /// These initialisers are the defaults used for any attribute missing from the XML. The
        /// parameterless constructor passes the same values explicitly, so a default changed here
        /// must also be changed there.
        /// </summary>
        bool saveBackupFile = true;
        bool autoCreateTestPoint = true;
        bool reloadLastTestPlan;
        bool reloadUserPropertyValues;
        bool suppressInitialWarnings;
        bool loadUnknownSettings;
        /// <summary>
        /// Holds the encoded form produced by EncodePassword, not the typed text. Null means no
        /// password is set.
        /// </summary>
        string developerPassword;
        bool systemConfigurationVisibleInProductionMode = true;
        bool systemConfigurationRequiresPassword;
        bool userPreferencesVisibleInProductionMode = true;
        bool userPreferencesRequiresPassword;
        bool loadTestPlanVisibleInProductionMode = true;
        bool loadTestPlanRequiresPassword;
        bool dccCalibrationVisibleInProductionMode = true;
        bool dccCalibrationRequiresPassword;

        /// <summary>
        /// This constructor exists only because the serializer requires there to be a default constructor
        /// We do not actually want to use it
        /// </summary>
        internal GeneralSettings()
            : this(false, false, false, true, true, false, false, false, false, null, true, false, true, false, true, false, true, false)
        {
        }
        
        /// <summary>
        /// Normal constructor
        /// </summary>
        internal GeneralSettings(bool expandAllOnLoad, bool outputAllSettings, bool copyAllSettings,
            bool saveBackupFile, bool autoCreateTestPoint, bool reloadLastTestPlan, bool reloadUserPropertyValues, bool suppressInitialWarnings,
            bool loadUnknownSettings, string developerPassword,
            bool systemConfigurationVisibleInProductionMode, bool systemConfigurationRequiresPassword,
            bool userPreferencesVisibleInProductionMode, bool userPreferencesRequiresPassword,
            bool loadTestPlanVisibleInProductionMode, bool loadTestPlanRequiresPassword,
            bool dccCalibrationVisibleInProductionMode, bool dccCalibrationRequiresPassword
            )
        {
            // The parameters are all positional booleans in the same order as the fields, so
            // callers must keep to this order; swapping two compiles without complaint.
            this.expandAllOnLoad = expandAllOnLoad;
            this.outputAllSettings = outputAllSettings;
            this.copyAllSettings = copyAllSettings;
            this.saveBackupFile = saveBackupFile;
            this.autoCreateTestPoint = autoCreateTestPoint;
            this.reloadLastTestPlan = reloadLastTestPlan;
            this.reloadUserPropertyValues = reloadUserPropertyValues;
            this.suppressInitialWarnings = suppressInitialWarnings;
            this.loadUnknownSettings = loadUnknownSettings;
            this.developerPassword = developerPassword;
            this.systemConfigurationVisibleInProductionMode = systemConfigurationVisibleInProductionMode;
            this.systemConfigurationRequiresPassword = systemConfigurationRequiresPassword;
            this.userPreferencesVisibleInProductionMode = userPreferencesVisibleInProductionMode;
            this.userPreferencesRequiresPassword = userPreferencesRequiresPassword;
            this.loadTestPlanVisibleInProductionMode = loadTestPlanVisibleInProductionMode;
            this.loadTestPlanRequiresPassword = loadTestPlanRequiresPassword;
            this.dccCalibrationVisibleInProductionMode = dccCalibrationVisibleInProductionMode;
            this.dccCalibrationRequiresPassword = dccCalibrationRequiresPassword;
        }

        /// <summary>
        /// Load the class from XML
        /// </summary>
        /// <param name="node"></param>
        public GeneralSettings(XmlNode node, ErrorLogForm errorLog)
        {
            // A null node leaves every flag at its field default, but the password is still read
            // from the registry below.
            if (node != null)
            {
                // Each flag is changed only when its attribute is present. Any value other than
                // exactly lower-case "true", such as "True" or "1", becomes false.
                String attribute = XmlHelper.GetAttributeString(node, "ExpandAllOnLoad");
                if (attribute != null)
                    expandAllOnLoad = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "OutputAllSettings");
                if (attribute != null)
                    outputAllSettings = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "CopyAllSettings");
                if (attribute != null)
                    copyAllSettings = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "SaveBackupFile");
                if (attribute != null)
                    saveBackupFile = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "AutoCreateTestPoint");
                if (attribute != null)
                    autoCreateTestPoint = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "ReloadLastTestPlan");
                if (attribute != null)
                    reloadLastTestPlan = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "ReloadUserPropertyValues");
                if (attribute != null)
                    reloadUserPropertyValues = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "SuppressInitialWarnings");
                if (attribute != null)
                    suppressInitialWarnings = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "LoadUnknownSettings");
                if (attribute != null)
                    loadUnknownSettings = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "SystemConfigurationVisibleInProductionMode");
                if (attribute != null)
                    systemConfigurationVisibleInProductionMode = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "SystemConfigurationRequiresPassword");
                if (attribute != null)
                    systemConfigurationRequiresPassword = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "UserPreferencesVisibleInProductionMode");
                if (attribute != null)
                    userPreferencesVisibleInProductionMode = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "UserPreferencesRequiresPassword");
                if (attribute != null)
                    userPreferencesRequiresPassword = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "LoadTestPlanVisibleInProductionMode");
                if (attribute != null)
                    loadTestPlanVisibleInProductionMode = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "LoadTestPlanRequiresPassword");
                if (attribute != null)
                    loadTestPlanRequiresPassword = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "DccCalibrationVisibleInProductionMode");
                if (attribute != null)
                    dccCalibrationVisibleInProductionMode = attribute == "true";

                attribute = XmlHelper.GetAttributeString(node, "DccCalibrationRequiresPassword");
                if (attribute != null)
                    dccCalibrationRequiresPassword = attribute == "true";
            }

            // The password is always taken from the registry, whatever the XML holds.
            developerPassword = GetPasswordFromRegistry();
        }

        // public properties

        /// <summary>
        /// Get whether all items in the tree view should be expanded on load
        /// </summary>
        public bool ExpandAllOnLoad { get { return expandAllOnLoad; } }
        /// <summary>
        /// Get whether all settings should be output to the XML even if they are valid (otherwise only defaults will be output)
        /// </summary>
        public bool OutputAllSettings { get { return outputAllSettings; } }
        /// <summary>
        /// Get whether all settings should be output when copying to the clipboard even if they are valid (otherwise only defaults will be output)
        /// </summary>
        public bool CopyAllSettings { get { return copyAllSettings; } }
        /// <summary>
        /// Whether maestro should save a backup file
        /// </summary>
        public bool SaveBackupFile { get { return saveBackupFile; } }
        /// <summary>
        /// Whether maestro should create a test point when the setting is created or change to a test point
        /// </summary>
        public bool AutoCreateTestPoint { get { return autoCreateTestPoint; } }
        /// <summary>
        /// Get whether the last test plan should be loaded at start up
        /// </summary>
        public bool ReloadLastTestPlan { get { return reloadLastTestPlan; } }
        /// <summary>
        /// Get whether the user property values on load should be re-loaded with the user property values when the test plan was saved
        /// (only necessary if saved on a different board that might have different ranges)
        /// </summary>
        public bool ReloadUserPropertyValues { get { return reloadUserPropertyValues; } }
        /// <summary>
        /// Get whether to suppress the warnings about real values that will be displayed at start up
        /// </summary>
        public bool SuppressInitialWarnings { get { return suppressInitialWarnings; } }
        /// <summary>
        /// Whether to load unknown settings from Test Plans
        /// </summary>
        public bool LoadUnknownSettings { get { return loadUnknownSettings; } }
        /// <summary>
        /// Get the encrypted password which must be set to force a test plans measurement into calibration mode
        /// </summary>
        public String EncryptedDeveloperPassword { get { return developerPassword; } }
        /// <summary>
        /// Whether to show the system configuration option in production mode
        /// </summary>
        public bool SystemConfigurationVisibleInProductionMode { get { return systemConfigurationVisibleInProductionMode; } }
        /// <summary>
        /// Whether the system configuration in production mode should require a password
        /// </summary>
        public bool SystemConfigurationRequiresPassword { get { return systemConfigurationRequiresPassword; } }
        /// <summary>
        /// Whether to show the user preferences option in production mode
        /// </summary>
        public bool UserPreferencesVisibleInProductionMode { get { return userPreferencesVisibleInProductionMode; } }
        /// <summary>
        /// Whether the user preferences in production mode should require a password
        /// </summary>
        public bool UserPreferencesRequiresPassword { get { return userPreferencesRequiresPassword; } }
        /// <summary>
        /// Whether to show the option to load a test plan in production mode
        /// </summary>
        public bool LoadTestPlanVisibleInProductionMode { get { return loadTestPlanVisibleInProductionMode; } }
        /// <summary>
        /// Whether the load test plan in production mode should require a password
        /// </summary>
        public bool LoadTestPlanRequiresPassword { get { return loadTestPlanRequiresPassword; } }
        /// <summary>
        /// Whether to show the DCC Calibration option in production mode
        /// </summary>
        public bool DccCalibrationVisibleInProductionMode { get { return dccCalibrationVisibleInProductionMode; } }
        /// <summary>
        /// Whether the DCC Calibration in production mode should require a password
        /// </summary>
        public bool DccCalibrationRequiresPassword { get { return dccCalibrationRequiresPassword; } }

        // methods
        /// <summary>
        /// Create an XML version of the settings
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public XmlNode CreateXml(XmlDocument document, String nodeName)
        {
            // Every flag is written, including ones still at their default, so a reload reproduces
            // the current state exactly.
            XmlNode node = document.CreateElement(nodeName);

            XmlAttribute xmlAttribute = document.CreateAttribute("ExpandAllOnLoad");
            xmlAttribute.Value = expandAllOnLoad ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("OutputAllSettings");
            xmlAttribute.Value = outputAllSettings ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("CopyAllSettings");
            xmlAttribute.Value = copyAllSettings ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("SaveBackupFile");
            xmlAttribute.Value = saveBackupFile ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("AutoCreateTestPoint");
            xmlAttribute.Value = autoCreateTestPoint ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("ReloadLastTestPlan");
            xmlAttribute.Value = reloadLastTestPlan ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("ReloadUserPropertyValues");
            xmlAttribute.Value = reloadUserPropertyValues ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("SuppressInitialWarnings");
            xmlAttribute.Value = suppressInitialWarnings ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("LoadUnknownSettings");
            xmlAttribute.Value = loadUnknownSettings ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("SystemConfigurationVisibleInProductionMode");
            xmlAttribute.Value = systemConfigurationVisibleInProductionMode ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("SystemConfigurationRequiresPassword");
            xmlAttribute.Value = systemConfigurationRequiresPassword ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("UserPreferencesVisibleInProductionMode");
            xmlAttribute.Value = userPreferencesVisibleInProductionMode ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("UserPreferencesRequiresPassword");
            xmlAttribute.Value = userPreferencesRequiresPassword ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("LoadTestPlanVisibleInProductionMode");
            xmlAttribute.Value = loadTestPlanVisibleInProductionMode ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("LoadTestPlanRequiresPassword");
            xmlAttribute.Value = loadTestPlanRequiresPassword ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("DccCalibrationVisibleInProductionMode");
            xmlAttribute.Value = dccCalibrationVisibleInProductionMode ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            xmlAttribute = document.CreateAttribute("DccCalibrationRequiresPassword");
            xmlAttribute.Value = dccCalibrationRequiresPassword ? "true" : "false";
            node.Attributes.Append(xmlAttribute);

            // Saving also writes the password to the registry as a side effect, so every call to
            // CreateXml can touch the registry and may show a message box.
            SetPasswordInRegistry();

            return node;
        }

        /// <summary>
        /// Returns null when the key or value does not exist, when the value is not a string (the
        /// cast throws), or when the registry cannot be read.
        /// </summary>
        private String GetPasswordFromRegistry()
        {
            try
            {
                return (String)Registry.GetValue(passwordRegistryKeyFull, passwordRegistryValue, null);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Use the current state of the DeveloperPassword string, if it is null delete the corresponding registry key
        /// </summary>
        public void SetPasswordInRegistry()
        {
            // Skips the registry write when nothing has changed. This avoids needless writes under
            // HKEY_LOCAL_MACHINE, which commonly needs elevated rights.
            if (developerPassword != GetPasswordFromRegistry())
            {
                // A null password means remove the stored value rather than store an empty one.
                if (developerPassword == null)
                {
                    if (GetPasswordFromRegistry() != null)
                    {
                        RegistryKey key = null;
                        try
                        {
                            // Opened writable because DeleteValue needs write access. It returns
                            // null if the key does not exist, and then there is nothing to delete.
                            key = Registry.LocalMachine.OpenSubKey(passwordRegistryKey, true);
                            if (key != null)
                            {
                                // DeleteValue throws if the value has gone since the check above;
                                // the catch reports it and resyncs.
                                key.DeleteValue(passwordRegistryValue);
                            }
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(String.Format("Failed to delete password: {0}", e.Message));
                            // On failure the in-memory password reverts to what the registry
                            // actually holds, so the two never disagree after this method returns.
                            RestoreOldPassword();
                        }
                        finally
                        {
                            if (key != null)
                            {
                                // The key handle is closed on both success and failure.
                                key.Close();
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        // SetValue creates the key if it is missing and stores the encoded
                        // password as a plain string value.
                        Registry.SetValue(passwordRegistryKeyFull, passwordRegistryValue, developerPassword, RegistryValueKind.String);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(String.Format("Failed to save password: {0}", e.Message));
                        RestoreOldPassword();
                    }
                }
            }
        }

        private void RestoreOldPassword()
        {
            // Leaves the field null if the registry cannot be read.
            developerPassword = GetPasswordFromRegistry();
        }

        /// <summary>
        /// Prompt the user to enter the password using the current password
        /// </summary>
        /// <returns></returns>
        public bool CheckPassword()
        {
            // Checks against the stored password. With no password set this returns true without
            // showing the dialog.
            return CheckPassword(developerPassword, false);
        }

        /// <summary>
        /// Prompt the user to enter a password using the given reference password
        /// </summary>
        /// <param name="referencePassword"></param>
        /// <returns></returns>
        public bool CheckPassword(String referencePassword)
        {
            // The reference must already be encoded with EncodePassword, because the typed text is
            // encoded before the comparison.
            return CheckPassword(referencePassword, true);
        }

        /// <summary>
        /// Ask the user to enter the password until it matches or the dialog is cancelled
        /// </summary>
        /// <returns></returns>
        private bool CheckPassword(String referencePassword, bool settingChange)
        {
            try
            {
                // A null reference means no password is configured, so access is granted.
                if (referencePassword == null)
                {
                    return true;
                }
                DeveloperPasswordForm passwordForm = new DeveloperPasswordForm(settingChange);
                // The prompt repeats after each wrong entry and stops only on a match or when the
                // dialog closes with any result other than OK, which returns false.
                while (passwordForm.ShowDialog() == DialogResult.OK)
                {
                    // Comparison is on encoded forms; the same rule must produce the stored value,
                    // or no entry will ever match.
                    if (referencePassword == EncodePassword(passwordForm.Password))
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("Incorrect password");
                    }
                }
            }
            catch
            {
                // Any exception, including an OverflowException from EncodePassword for a
                // character above 255, is swallowed and treated as a failed check.
                ;
            }
            return false;
        }

        /// <summary>
        /// Each character is XORed with a byte taken from the character before it: the first uses
        /// 65, and each later one uses the previous character's code shifted right by two. The
        /// output has the same length as the input. Changing this rule makes every password already
        /// stored in the registry unmatchable.
        /// </summary>
        public static String EncodePassword(String password)
        {
            // Null passes through so that "no password" stays null and can still mean "delete the
            // registry value".
            if (password == null)
            {
                return null;
            }
            String encodedPassword = "";
            byte old = 65;
            foreach (char c in password.ToCharArray())
            {
                // Convert.ToByte(char) throws OverflowException for characters above 255, so only
                // Latin-1 text can be encoded.
                byte newByte = (byte)(Convert.ToByte(c) ^ old);
                encodedPassword += Convert.ToChar(newByte);
                // The chaining uses the original character, not the encoded one, so decoding must
                // run forward in the same order.
                old = (byte)(Convert.ToByte(c) >> 2);
            }
            return encodedPassword;
        }
    }
}
