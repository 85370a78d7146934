using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.UI;

namespace Tests
{
    /// <summary>
    /// The files a test touches: the per-user and all-users files the program reads and writes,
    /// emptied for the test and put back after it, and a scratch folder.
    /// </summary>
    internal sealed class TestFiles : IDisposable
    {
        private readonly Dictionary<string, byte[]> saved = new Dictionary<string, byte[]>();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "MaestroTests." + Guid.NewGuid().ToString("N"));

        public TestFiles()
        {
            foreach (string file in new[] { "UIPreferences.xml", "UILayout.xml", "UIRecentItems.xml", "DUTLog.xml", "DUTHistory.xml" }
                .Select(name => Path.Combine(TestPlanGUI.UserAppDataFolder, name))
                .Concat(new[] { Path.Combine(TestPlanGUI.GlobalAppDataFolder, "UIConfiguration.xml") }))
            {
                saved[file] = File.Exists(file) ? File.ReadAllBytes(file) : null;
                if (saved[file] != null) File.Delete(file);
            }
            Directory.CreateDirectory(Folder);
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, byte[]> file in saved)
            {
                if (file.Value != null) File.WriteAllBytes(file.Key, file.Value);
                else if (File.Exists(file.Key)) File.Delete(file.Key);
            }
            Directory.Delete(Folder, true);
        }
    }

    internal static class Shared
    {
        private static readonly FieldInfo testGroups = typeof(TestPlanStructure).GetField("testGroups", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// Loads the measurement modules as TypeManager does for every Fenmenia.PXI.Maestro.UI.*.dll
        /// beside the exe (each file once).
        /// </summary>
        internal static void LoadModules()
        {
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(typeof(TestPlanGUI).Assembly.Location), "Fenmenia.PXI.Maestro.UI.*.dll"))
            {
                AssemblyManager.LoadFile(file, CustomType.None, null);
            }
        }

        /// <summary>
        /// A structure holding only this definition (the program builds it from the installed modules).
        /// </summary>
        internal static TestPlanStructure Structure(TestPlanStructure.TestGroupDefinition definition)
        {
            TestPlanStructure structure = (TestPlanStructure)FormatterServices.GetUninitializedObject(typeof(TestPlanStructure));
            testGroups.SetValue(structure, new Dictionary<TestGroupTypeName, TestPlanStructure.TestGroupDefinition> { { definition.TestGroupName, definition } });
            return structure;
        }

        /// <summary>
        /// The test group definitions of a structure, to add a module's as loading it does.
        /// </summary>
        internal static Dictionary<TestGroupTypeName, TestPlanStructure.TestGroupDefinition> Groups(TestPlanStructure structure)
        {
            return (Dictionary<TestGroupTypeName, TestPlanStructure.TestGroupDefinition>)testGroups.GetValue(structure);
        }

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Runs action while a timer hands each visible form to answer, as a user answers the
        /// dialogs the action opens.
        /// </summary>
        internal static void Answering(Action action, Action<Form> answer)
        {
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        answer(form);
                    }
                };
                timer.Start();
                action();
            }
        }

        /// <summary>
        /// Runs action, answering every message box it shows with OK (or the answer given); returns how
        /// many were shown.
        /// </summary>
        internal static int AnsweringMessageBoxes(Action action, DialogResult answer = DialogResult.OK)
        {
            int answered = 0;
            Answering(action, form =>
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    form.DialogResult = answer;
                    answered++;
                }
            });
            return answered;
        }

        /// <summary>
        /// Runs action, answering the file dialog it opens as a user does: the file name typed and
        /// Open/Save clicked, or Cancel when fileName is null. A message box is answered with OK.
        /// </summary>
        internal static void AnsweringFileDialog(Action action, string fileName)
        {
            bool answered = false;
            Answering(action, form =>
            {
                if (form.GetType().Name == "MessageBoxForm") form.DialogResult = DialogResult.OK;
                if (form.GetType().Name != "DialogForm" || answered) return;
                answered = true;
                if (fileName == null)
                {
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
                FileDialog dialog = Field<FileDialog>(form, "owner");
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = fileName;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            });
        }
    }
}
