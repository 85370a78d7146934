/*
 * Holds the machine-wide UI configuration kept in UIConfiguration.xml in the global app data
 * folder, plus the configuration form's last selected tab.
 */
using System.IO;

namespace Fenmenia.PXI.Maestro.UI
{
    public class SystemConfiguration : ConfigurationBase
    {
        SystemConfigurationForm.Tabs lastTab;

        public SystemConfiguration(ErrorLogForm errorLogForm)
            : base(Path.Combine(TestPlanGUI.GlobalAppDataFolder, "UIConfiguration.xml"), errorLogForm)
        {
        }

        public SystemConfigurationForm.Tabs LastTab
        {
            get { return lastTab; }
            set { lastTab = value; }

        }
    }
}
