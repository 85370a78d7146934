namespace CustomDllManager
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.addAfButton = new System.Windows.Forms.Button();
            this.moduleTree = new System.Windows.Forms.TreeView();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpProvider.SetHelpKeyword(this.addButton, "Custom DLL Manager");
            this.helpProvider.SetHelpNavigator(this.addButton, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.addButton.Location = new System.Drawing.Point(12, 449);
            this.addButton.Name = "addButton";
            this.helpProvider.SetShowHelp(this.addButton, true);
            this.addButton.Size = new System.Drawing.Size(94, 23);
            this.addButton.TabIndex = 1;
            this.addButton.Text = "Add Module...";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeButton.Enabled = false;
            this.helpProvider.SetHelpKeyword(this.removeButton, "Custom DLL Manager");
            this.helpProvider.SetHelpNavigator(this.removeButton, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.removeButton.Location = new System.Drawing.Point(112, 449);
            this.removeButton.Name = "removeButton";
            this.helpProvider.SetShowHelp(this.removeButton, true);
            this.removeButton.Size = new System.Drawing.Size(94, 23);
            this.removeButton.TabIndex = 2;
            this.removeButton.Text = "Delete Module...";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // addAfButton
            // 
            this.addAfButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpProvider.SetHelpKeyword(this.addAfButton, "Custom DLL Manager");
            this.helpProvider.SetHelpNavigator(this.addAfButton, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.addAfButton.Location = new System.Drawing.Point(212, 449);
            this.addAfButton.Name = "addAfButton";
            this.helpProvider.SetShowHelp(this.addAfButton, true);
            this.addAfButton.Size = new System.Drawing.Size(104, 23);
            this.addAfButton.TabIndex = 3;
            this.addAfButton.Text = "Add AF Module...";
            this.addAfButton.UseVisualStyleBackColor = true;
            this.addAfButton.Click += new System.EventHandler(this.addAfButton_Click);
            // 
            // moduleTree
            // 
            this.moduleTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider.SetHelpKeyword(this.moduleTree, "Custom DLL Manager");
            this.helpProvider.SetHelpNavigator(this.moduleTree, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.moduleTree.Location = new System.Drawing.Point(12, 12);
            this.moduleTree.Name = "moduleTree";
            this.helpProvider.SetShowHelp(this.moduleTree, true);
            this.moduleTree.Size = new System.Drawing.Size(713, 431);
            this.moduleTree.TabIndex = 4;
            this.moduleTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.moduleTree_NodeMouseDoubleClick);
            this.moduleTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.moduleTree_AfterSelect);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = "afPtCustom.chm";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(737, 484);
            this.Controls.Add(this.moduleTree);
            this.Controls.Add(this.addAfButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.helpProvider.SetHelpKeyword(this, "Custom DLL Registration Manager");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.helpProvider.SetShowHelp(this, true);
            this.Text = "PXI Maestro Custom DLL Registration Manager";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.Button addAfButton;
        private System.Windows.Forms.TreeView moduleTree;
        private System.Windows.Forms.HelpProvider helpProvider;
    }
}
