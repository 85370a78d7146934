/*
 * These tests work the main window and the classes it connects: plan creation, loading, saving and
 * backups, the recent file list, validation output, editor menu commands, property grid settings,
 * the saved layout and the helper dialogs. The constructor loads the measurement modules and
 * clears the TestPlanManager singleton, and Dispose clears it again, so no plan survives into
 * another test. Menu builds the editor's Edit menu for a node and clicks an item in it. Answer
 * lets a modal dialog open and then clicks a button on it. Private window and editor fields are
 * read through Shared.Field.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Fenmenia.PXI.Maestro.UI;
using Fenmenia.PXI.Maestro.UI.Common;
using Fenmenia.PXI.Maestro.UI.QAlign;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// The editing jobs of the main program, through the main window and the classes it
    /// joins (TestPlanManager, TestPlanLoader, the editor's menus, TestPlan.Save and Validate). The
    /// measurement modules are loaded the way TypeManager loads them. The per-user files the window
    /// reads and writes start empty in each test and are put back afterwards.
    /// </summary>
    public class MainProgramTests : IDisposable
    {
        /// <summary>
        /// Created per test instance, so the per-user files the window reads and writes live here
        /// and are restored when Dispose runs.
        /// </summary>
        readonly TestFiles files = new TestFiles();

        public MainProgramTests()
        {
            Shared.LoadModules();
            TestPlanManager.GetInstance().Clear();
        }

        public void Dispose()
        {
            TestPlanManager.GetInstance().Clear();
            files.Dispose();
        }

        /// <summary>
        /// Opens the editor's Edit menu on the node and clicks the item (or the item of its submenu).
        /// </summary>
        static void Menu(TestPlanEditControl editor, TestPlanNodeBase node, string item, string subItem = null)
        {
            // Highlighting the node first selects its tree node. That selected tree node is what
            // the menu is then built for.
            editor.HighlightNode(node, null);
            ContextMenuStrip menu = new ContextMenuStrip();
            editor.ConstructEditMenu(menu.Items, (TestPlanTreeNode)Field<TreeView>(editor, "testPlanTreeView").SelectedNode, true);
            ToolStripMenuItem menuItem = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == item);
            if (subItem != null)
            {
                menuItem = menuItem.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == subItem);
            }
            // The message names the item and subitem, so a failure shows which command was
            // disabled.
            Assert.True(menuItem.Enabled, item + " " + subItem);
            menuItem.PerformClick();
        }

        /// <summary>
        /// Runs show while a timer waits for the modal dialog holding the named button, inspects
        /// it and clicks the button; returns the dialog.
        /// </summary>
        static Form Answer(string buttonName, Action show, Action<Form> inspect = null)
        {
            Form answered = null;
            // The callback sees each open form. The answered == null guard makes sure only the
            // first modal form holding the button is inspected and clicked.
            Answering(show, open =>
            {
                if (answered == null && open.Modal && open.Controls.Find(buttonName, true).Length > 0)
                {
                    answered = open;
                    inspect?.Invoke(open);
                    ((Button)open.Controls.Find(buttonName, true)[0]).PerformClick();
                }
            });
            // Returns null if no such dialog appeared while show ran.
            return answered;
        }

        string WritePlan(string name, string xml)
        {
            string file = Path.Combine(files.Folder, name);
            File.WriteAllText(file, xml);
            return file;
        }

        /// <summary>
        /// The groups and test points of a plan as "TestGroup:QAlign[ignore](TestPoint,...)".
        /// </summary>
        static string Outline(XmlNode node)
        {
            // Settings, Measurements and GUIData children are skipped, and only TestGroup
            // recurses. For example, an ignored Util group with one point prints as
            // "TestGroup:Util[ignore](TestPoint)".
            return string.Join(" ", node.ChildNodes.OfType<XmlElement>().Where(e => e.Name != "Settings" && e.Name != "Measurements" && e.Name != "GUIData")
                .Select(e => e.Name + (e.HasAttribute("type") ? ":" + e.GetAttribute("type") : "") + (e.GetAttribute("ignore") == "true" ? "[ignore]" : "")
                    + (e.Name == "TestGroup" ? "(" + Outline(e) + ")" : "")));
        }

        [Fact]
        public void NewPlanSavedAsLoadedSavedAgainAndCopiedKeepsItsContent()
        {
            using (TestPlanGUI gui = new TestPlanGUI())
            {
                UserPreferences preferences = Field<UserPreferences>(gui, "userPreferences");
                TestPlanManager manager = TestPlanManager.GetInstance();
                TestPlanStructure structure = TestPlanStructure.GetTestPlanStructure();
                TestPlan plan = manager.CreateTestPlan(structure);
                // Adds a group from the first creatable child descriptor whose descriptor string
                // contains QAlign.
                plan.AddChild(plan.ValidChildDescriptors.First(d => d.CanCreate && d.StringDescriptor.Contains("QAlign")).CreateNew(plan, preferences));

                // Save As: the plan takes the file name; a new plan makes no backup.
                string file = Path.Combine(files.Folder, "new.TestPlan");
                plan.Filename = file;
                plan.Save(preferences.GeneralSettings);
                string saved = File.ReadAllText(file);
                // The first save writes to a file that did not exist before, so there is nothing
                // to back up.
                Assert.False(File.Exists(file + ".Backup"));

                // Load: the file reads back the same; the first save after it keeps a backup.
                TestPlan loaded = manager.LoadTestPlan(true, file, structure, false, preferences);
                // After loading, the manager's list holds just the loaded plan.
                Assert.Equal(new[] { loaded }, manager.TestPlans);
                loaded.Name = "Renamed";
                loaded.Save(preferences.GeneralSettings);
                Assert.Equal(saved, File.ReadAllText(file + ".Backup"));
                // The only difference from the first save is the name, which changes from the
                // default "Test Plan 1".
                Assert.Equal(saved.Replace("Test Plan 1", "Renamed"), File.ReadAllText(file));

                // Save Copy As writes the same plan elsewhere and keeps its file name.
                loaded.SaveToFile(Path.Combine(files.Folder, "copy.TestPlan"), false);
                Assert.Equal(File.ReadAllText(file), File.ReadAllText(Path.Combine(files.Folder, "copy.TestPlan")));
                Assert.Equal(file, loaded.Filename);
                // SaveToFile writes the copy but leaves the plan's file name and Modified flag as
                // they were.
                Assert.False(loaded.Modified);

                // The recent list keeps the newest first and is saved in UIRecentItems.xml.
                RecentItemsList recent = RecentItemsList.GetRecentItemsList();
                recent.AddFile(Path.Combine(files.Folder, "copy.TestPlan"));
                recent.AddFile(file);
                Assert.Equal(file, recent.RecentItems[0]);
                XmlDocument recentFile = new XmlDocument();
                recentFile.Load(Path.Combine(TestPlanGUI.UserAppDataFolder, "UIRecentItems.xml"));
                // The newest entry is first in RecentItems but is the last element of the saved
                // file.
                Assert.Equal(file, recentFile.DocumentElement.LastChild.InnerText);
            }
        }

        [Fact]
        public void ValidationErrorsGoToTheStatusWindowAndDoubleClickHighlightsTheNode()
        {
            // The two sibling groups share the name G, so each one is expected to produce a
            // duplicate-name error.
            string file = WritePlan("dup.TestPlan", "<TestPlan name='Dup'><TestGroup name='G' type='Util'/><TestGroup name='G' type='Util'/></TestPlan>");
            using (TestPlanGUI gui = new TestPlanGUI(file, 0, false))
            {
                gui.Show();
                Field<ToolStripMenuItem>(gui, "validateToolStripMenuItem").PerformClick();

                ListBox errors = (ListBox)Field<ErrorLogForm>(gui, "errorLogForm").Controls.Find("errorListBox", true)[0];
                Assert.Equal(new[] { "ERROR: Duplicate Name: G", "ERROR: Duplicate Name: G" }, errors.Items.Cast<object>().Select(e => e.ToString()));
                errors.SelectedIndex = 1;
                // Control.OnDoubleClick is protected, so reflection is used to raise the list
                // box's double click on the second error.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(errors, new object[] { EventArgs.Empty });

                TestPlanEditControl editor = Field<TestPlanEditControl>(gui, "testPlanEditControl");
                TestPlanNodeBase highlighted = ((TestPlanTreeNode)Field<TreeView>(editor, "testPlanTreeView").SelectedNode).Node;
                // The highlighted tree node must belong to a child of the current plan, which
                // shows that the double click went to the offending group.
                Assert.Contains(highlighted, editor.CurrentTestPlan.Children);
            }
        }

        [Fact]
        public void EditorInsertsEveryModulesGroupAndCutsCopiesPastesDeletesAndSavesNodes()
        {
            using (TestPlanGUI gui = new TestPlanGUI())
            {
                gui.Show();
                Field<ToolStripMenuItem>(gui, "newTestPlanToolStripMenuItem").PerformClick();
                TestPlanEditControl editor = Field<TestPlanEditControl>(gui, "testPlanEditControl");
                TestPlan plan = editor.CurrentTestPlan;

                // The plan becomes QAlign, Util, AtherosAlign and Include, in that order. The
                // expected outline shows that each new group starts with one test point.
                foreach (string module in new[] { "QAlign", "Util", "AtherosAlign" })
                {
                    Menu(editor, plan, "Add Child", "new " + module + " Test Group");
                }
                Menu(editor, plan, "Add Child", "new Include Test Plan");
                TestPlanNodeBase qalign = plan.Children[0], util = plan.Children[1], atheros = plan.Children[2];
                // QAlign gets a second point and is copied. The copy is pasted after Util at index
                // 2. QAlign's second point is cut and pasted into the copy, which then holds three
                // points. Deleting AtherosAlign leaves Include fourth.
                Menu(editor, qalign, "Add Child", "new QAlign Test Point");
                Menu(editor, qalign, "&Copy");
                Menu(editor, util, "Paste &After");
                Menu(editor, qalign.Children[1], "Cu&t");
                Menu(editor, plan.Children[2], "Paste As Ch&ild");
                Menu(editor, atheros, "&Delete");
                // Unchecking its box in the tree.
                util.Enabled = false;

                // Save Util Test Group to File..., then Add Child / From File... on the plan.
                string snippet = Path.Combine(files.Folder, "util.TestGroup");
                util.SaveToFile(snippet, false);
                // The saved Util group is loaded back as a snippet and appended as the plan's last
                // child. It keeps its ignore flag, as the outline shows.
                new TestPlanLoader(Field<ErrorLogForm>(gui, "errorLogForm"), true, Field<UserPreferences>(gui, "userPreferences"))
                    .LoadSnippet(snippet, TestPlanStructure.GetTestPlanStructure(), plan, null, InsertMode.AddChild);

                Assert.Equal("TestGroup:QAlign(TestPoint) TestGroup:Util[ignore](TestPoint) TestGroup:QAlign(TestPoint TestPoint TestPoint) Include TestGroup:Util[ignore](TestPoint)",
                    Outline(plan.SaveToXml(false).DocumentElement));
                Assert.True(plan.Modified);
            }
        }

        [Fact]
        public void SettingsEditedInThePropertyGridAreSavedIntoThePlanXml()
        {
            using (TestPlanGUI gui = new TestPlanGUI())
            {
                Field<ToolStripMenuItem>(gui, "newTestPlanToolStripMenuItem").PerformClick();
                TestPlanEditControl editor = Field<TestPlanEditControl>(gui, "testPlanEditControl");
                TestPlan plan = editor.CurrentTestPlan;
                Menu(editor, plan, "Add Child", "new QAlign Test Group");
                TestPlanNodeBase group = plan.Children[0];

                // The setting types read by name from the structure XML are the program's own types.
                Assert.Same(typeof(AFBOOL), TypeManager.GetTypeManager().FindType(typeof(AFBOOL).FullName));
                // The property is looked up through TypeDescriptor, just as the property grid
                // does, and its type must be the module's enum.
                PropertyDescriptor mode = TypeDescriptor.GetProperties(group)["GsmCsResultMode"];
                Assert.Same(typeof(afPtQAlign_GsmCsResultMode_t), mode.PropertyType);
                mode.SetValue(group, afPtQAlign_GsmCsResultMode_t.afPtQAlign_gcrmAll);
                // Checking a measurement's box in the Measurements tab.
                group.Measurements.Children[0].Enabled = true;

                plan.Filename = Path.Combine(files.Folder, "settings.TestPlan");
                plan.Save(Field<UserPreferences>(gui, "userPreferences").GeneralSettings);
                XmlDocument saved = new XmlDocument();
                saved.Load(plan.Filename);
                Assert.Equal("afPtQAlign_gcrmAll", saved.SelectSingleNode("TestPlan/TestGroup/Settings/Setting[@name='GsmCsResultMode']").InnerText);
                // GetAttribute returns an empty string when the attribute is missing. The enabled
                // measurement is therefore written without an ignore attribute.
                Assert.Equal("", ((XmlElement)saved.SelectSingleNode("TestPlan/TestGroup/Measurements/Measurement")).GetAttribute("ignore"));

                TestPlan loaded = TestPlanManager.GetInstance().LoadTestPlan(true, plan.Filename, TestPlanStructure.GetTestPlanStructure(), false, null);
                // The descriptor taken from the original group reads the same setting from the
                // reloaded group.
                Assert.Equal(afPtQAlign_GsmCsResultMode_t.afPtQAlign_gcrmAll, mode.GetValue(loaded.Children[0]));
            }
        }

        [Fact]
        public void LayoutChosenInTheViewMenuIsSavedAndRestoredAtTheNextStart()
        {
            using (TestPlanGUI gui = new TestPlanGUI())
            {
                gui.Show();
                Field<ToolStripMenuItem>(gui, "rightToolStripMenuItem").PerformClick();
                Field<ToolStripMenuItem>(gui, "resultsToolStripMenuItem").PerformClick();
                // Closing the window writes UILayout.xml, which the second window reads at
                // startup.
                gui.Close();
            }

            XmlDocument layout = new XmlDocument();
            layout.Load(Path.Combine(TestPlanGUI.UserAppDataFolder, "UILayout.xml"));
            Assert.Equal("False", layout.SelectSingleNode("Layout/ResultsWindow/@Visible").Value);

            using (TestPlanGUI gui = new TestPlanGUI())
            {
                // The second window restores the right-hand layout and the hidden results window.
                // The test plan editor stays shown.
                Assert.True(Field<ToolStripMenuItem>(gui, "rightToolStripMenuItem").Checked);
                Assert.False(Field<ToolStripMenuItem>(gui, "resultsToolStripMenuItem").Checked);
                Assert.True(Field<ToolStripMenuItem>(gui, "testPlanEditorToolStripMenuItem").Checked);
            }
        }

        [Fact]
        public void StatusWindowAboutBoxAndExceptionDialogOpen()
        {
            using (TestPlanGUI gui = new TestPlanGUI())
            {
                gui.Show();
                ErrorLogForm status = Field<ErrorLogForm>(gui, "errorLogForm");
                ToolStripMenuItem statusItem = Field<ToolStripMenuItem>(gui, "errorLogToolStripMenuItem");
                // Clicking the item toggles the status window from whatever state it was in, and
                // the check mark follows its visibility.
                bool wasVisible = status.Visible;
                statusItem.PerformClick();
                Assert.Equal(!wasVisible, status.Visible);
                Assert.Equal(status.Visible, statusItem.Checked);

                Assert.IsType<About>(Answer("okButton", () => Field<ToolStripMenuItem>(gui, "aboutToolStripMenuItem").PerformClick()));

                string details = null;
                DialogResult result = DialogResult.None;
                Exception exception = new InvalidOperationException("outer", new FormatException("inner cause"));
                // The dialog is answered with Ignore. Its details text must include both the outer
                // exception and the inner one, each with its type and message.
                Answer("ignoreButton", () => result = ExceptionDialog.ShowDialog(gui, exception, null, "PXI Maestro Exception", true),
                    dialog => details = dialog.Controls.Find("detailsTextBox", true)[0].Text);
                Assert.Equal(DialogResult.Ignore, result);
                Assert.Contains("System.InvalidOperationException: outer", details);
                Assert.Contains("System.FormatException: inner cause", details);
            }
        }
    }
}
