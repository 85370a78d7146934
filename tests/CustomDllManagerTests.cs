/*
 * Drives the registration manager against the registry store. Modules are written under
 * LocalMachine in the scope subkeys User and System, and MainForm is built with or without the
 * system view. Its private click handlers are invoked by reflection while Answering fills and
 * confirms the dialogs they open. Each test reads the keys back into a RegistryModule, compares
 * them with Equals, and deletes what it wrote in finally.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomDllManager;
using Microsoft.Win32;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// The jobs of the Custom DLL Registration Manager through RegistryModule and MainForm's own
    /// handlers; its dialogs are answered as a user would. Each test deletes the module subkeys it
    /// writes. Names are lower case because Mono's registry store lists subkeys in lower case.
    /// Runs alone, so that no other test's dialog answerer meets these dialogs, nor this one theirs.
    /// </summary>
    [CollectionDefinition("CustomDllManager", DisableParallelization = true)]
    [Collection("CustomDllManager")]
    public class CustomDllManagerTests
    {
        private static RegistryKey Key(string scope)
        {
            // CreateSubKey opens the scope key when it exists and creates it otherwise, so tests
            // need no setup.
            return Registry.LocalMachine.CreateSubKey(@"Software\Fenmenia\PXIMaestro\CustomModule\" + scope);
        }

        private static RegistryModule Module(string name)
        {
            // The paths are only written and read back here, never opened by the tests.
            RegistryModule module = new RegistryModule(name);
            module.ConfigFile = "/opt/" + name + ".xml";
            module.GuiFile = "/opt/" + name + ".UI.dll";
            module.DllFile = "/opt/" + name + ".dll";
            return module;
        }

        private static void Click(MainForm form, string handler, object e)
        {
            // Handlers are private instance methods, called with a null sender and the given event
            // args as the form's events would call them.
            typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, e });
        }

        private static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            // SingleOrDefault gives null when no node has the text, which the absence asserts rely
            // on, and throws if two do.
            return nodes.Cast<TreeNode>().SingleOrDefault(n => n.Text == text);
        }

        /// <summary>
        /// Runs a handler of the form; the FileForm it opens gets fill and OK, a message box Yes.
        /// </summary>
        private static void Answering(Action<FileForm> fill, Action handler)
        {
            Shared.Answering(handler, dialog =>
            {
                FileForm fileForm = dialog as FileForm;
                // Only a FileForm whose Module is still null is filled and confirmed with OK. Any
                // other modal dialog gets Yes, and a dialog that is neither is left alone.
                if (fileForm != null && fileForm.Module == null)
                {
                    fill(fileForm);
                    Field<Button>(fileForm, "okButton").PerformClick();
                }
                else if (fileForm == null && dialog.Modal)
                {
                    dialog.DialogResult = DialogResult.Yes;
                }
            });
        }

        private static void Enter(FileForm form, RegistryModule module)
        {
            Field<TextBox>(form, "nameTextBox").Text = module.Name;
            Field<TextBox>(form, "xmlTextBox").Text = module.ConfigFile;
            Field<TextBox>(form, "guiTextBox").Text = module.GuiFile;
            Field<TextBox>(form, "dllTextBox").Text = module.DllFile;
        }

        [Fact]
        public void StartUpListsStoredModulesWithSystemOnlyForWithSystem()
        {
            RegistryModule user = Module("cdmtestlistuser");
            RegistryModule system = Module("cdmtestlistsystem");
            try
            {
                user.Store(Key("User"));
                system.Store(Key("System"));

                // Without the system view, user modules sit at the top level and there is no
                // System node.
                using (MainForm form = new MainForm(false))
                {
                    TreeNodeCollection modules = Field<TreeView>(form, "moduleTree").Nodes;
                    Assert.True(((RegistryModule)Node(modules, user.Name).Tag).Equals(user));
                    Assert.Null(Node(modules, system.Name));
                    Assert.Null(Node(modules, "System"));
                }
                // With it, modules sit under User and System category nodes, which the string
                // indexer finds by node key.
                using (MainForm form = new MainForm(true))
                {
                    TreeNodeCollection categories = Field<TreeView>(form, "moduleTree").Nodes;
                    Assert.NotNull(Node(categories["User"].Nodes, user.Name));
                    Assert.True(((RegistryModule)Node(categories["System"].Nodes, system.Name).Tag).Equals(system));
                }
            }
            finally
            {
                // The false argument keeps cleanup from throwing when a test failed before its key
                // was written.
                Key("User").DeleteSubKeyTree(user.Name, false);
                Key("System").DeleteSubKeyTree(system.Name, false);
            }
        }

        [Fact]
        public void AddModuleStoresTheGuiValueTheMainProgramReads()
        {
            RegistryModule module = Module("cdmtestadd");
            try
            {
                using (MainForm form = new MainForm(false))
                {
                    Answering(f => Enter(f, module), () => Click(form, "addButton_Click", EventArgs.Empty));
                    Assert.NotNull(Node(Field<TreeView>(form, "moduleTree").Nodes, module.Name));
                }
                RegistryKey stored = Key("User").OpenSubKey(module.Name);
                // The GUI path must be stored as a plain string value.
                Assert.Equal(RegistryValueKind.String, stored.GetValueKind("GUI"));
                // Reading the key back into a new RegistryModule must give a module equal to the
                // one entered.
                Assert.True(new RegistryModule(Key("User"), module.Name).Equals(module));
            }
            finally
            {
                Key("User").DeleteSubKeyTree(module.Name, false);
            }
        }

        [Fact]
        public void AddAfModuleWithSystemWritesUnderSystem()
        {
            RegistryModule module = Module("cdmtestaddaf");
            try
            {
                using (MainForm form = new MainForm(true))
                {
                    // The test passes only if the module lands under System and the User scope has
                    // no subkey of that name.
                    Answering(f => Enter(f, module), () => Click(form, "addAfButton_Click", EventArgs.Empty));
                    Assert.NotNull(Node(Field<TreeView>(form, "moduleTree").Nodes["System"].Nodes, module.Name));
                }
                Assert.True(new RegistryModule(Key("System"), module.Name).Equals(module));
                Assert.Null(Key("User").OpenSubKey(module.Name));
            }
            finally
            {
                Key("System").DeleteSubKeyTree(module.Name, false);
            }
        }

        [Fact]
        public void EditModuleRewritesTheKey()
        {
            RegistryModule module = Module("cdmtestedit");
            try
            {
                module.Store(Key("User"));
                using (MainForm form = new MainForm(false))
                {
                    TreeView tree = Field<TreeView>(form, "moduleTree");
                    // The edit handler is called with null args, so the selected node is what
                    // tells it which module to edit.
                    tree.SelectedNode = Node(tree.Nodes, module.Name);
                    // Only the GUI path is typed; the rest must come from the module being edited.
                    Answering(f => Field<TextBox>(f, "guiTextBox").Text = "/opt/edited.UI.dll",
                        () => Click(form, "moduleTree_NodeMouseDoubleClick", null));
                }
                // Only the GUI path changes in the expected module, so Equals also checks that the
                // other values were kept.
                module.GuiFile = "/opt/edited.UI.dll";
                Assert.True(new RegistryModule(Key("User"), module.Name).Equals(module));
            }
            finally
            {
                Key("User").DeleteSubKeyTree(module.Name, false);
            }
        }

        [Fact]
        public void DeleteSystemModuleRemovesKeyAndNode()
        {
            RegistryModule module = Module("cdmtestdelete");
            try
            {
                module.Store(Key("System"));
                using (MainForm form = new MainForm(true))
                {
                    TreeView tree = Field<TreeView>(form, "moduleTree");
                    tree.SelectedNode = Node(tree.Nodes["System"].Nodes, module.Name);
                    // No FileForm opens here, so the empty fill is never called; any modal dialog
                    // the removal shows is answered Yes.
                    Answering(f => { }, () => Click(form, "removeButton_Click", EventArgs.Empty));
                    Assert.Null(Node(tree.Nodes["System"].Nodes, module.Name));
                }
                Assert.Null(Key("System").OpenSubKey(module.Name));
            }
            finally
            {
                Key("System").DeleteSubKeyTree(module.Name, false);
            }
        }
    }
}
