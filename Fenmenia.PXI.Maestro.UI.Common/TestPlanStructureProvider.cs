using System;
using System.IO;

namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// Base of the class each measurement module assembly (Fenmenia.PXI.Maestro.UI.*.dll or a
    /// custom module GUI definitions DLL) provides to give its test group definitions to the GUI.
    /// The GUI creates every public, non-abstract subclass with its parameterless constructor.
    /// </summary>
    public abstract class TestPlanStructureProvider
    {
        private string definitionResourceName;

        /// <summary>
        /// definitionResourceName is the name under which the structure XML is embedded in the
        /// provider's own assembly.
        /// </summary>
        protected TestPlanStructureProvider(string definitionResourceName)
        {
            this.definitionResourceName = definitionResourceName;
        }

        /// <summary>
        /// Name of the measurement module, used in messages.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Oldest GUI version the definitions work with.
        /// </summary>
        public abstract Version MinGUIVersion { get; }

        /// <summary>
        /// The embedded structure XML, or null when the assembly holds no resource of that name.
        /// </summary>
        public virtual Stream EmbeddedTestPlanDefinition
        {
            get { return GetType().Assembly.GetManifestResourceStream(definitionResourceName); }
        }

        /// <summary>
        /// A structure XML file extending the embedded definitions, or null for none.
        /// </summary>
        public virtual string ExtensionTestPlanDefinitionFilename
        {
            get { return null; }
        }
    }
}
