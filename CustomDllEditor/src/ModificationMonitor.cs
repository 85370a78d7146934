/*
 * Keeps two process-wide static flags, one for general modification and one for version
 * modification, readable and writable anywhere.
 */
namespace CustomDllEditor
{
    public class ModificationMonitor
    {
        private static bool modified;
        private static bool versionModified;

        public static bool Modified { get { return modified;  } set {modified=value;} }
        public static bool VersionModified { get { return versionModified; } set { versionModified = value; } }
    }
}
