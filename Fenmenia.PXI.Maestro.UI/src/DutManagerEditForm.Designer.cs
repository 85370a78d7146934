namespace Fenmenia.PXI.Maestro.UI
{
    partial class DutManagerEditForm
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
            this.components = new System.ComponentModel.Container();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.dllPathLabel = new System.Windows.Forms.Label();
            this.dllPathTextBox = new System.Windows.Forms.TextBox();
            this.dllBrowseButton = new System.Windows.Forms.Button();
            this.nvWriterDllPathLabel = new System.Windows.Forms.Label();
            this.nvWriterDllPathTextBox = new System.Windows.Forms.TextBox();
            this.nvWriterDllBrowseButton = new System.Windows.Forms.Button();
            this.nvWriterResourceStringLabel = new System.Windows.Forms.Label();
            this.nvWriterResourceStringTextBox = new System.Windows.Forms.TextBox();
            this.dutsLabel = new System.Windows.Forms.Label();
            this.dutsDataGridView = new System.Windows.Forms.DataGridView();
            this.dccPortsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.devicePortsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.portTypesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.usePortNamesColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.resourceStringColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.psuIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dutIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dutsDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(12, 11);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(24, 13);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(121, 8);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(467, 20);
            this.nameTextBox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.nameTextBox, "Defines the name of the DUT Manager configuration.");
            this.nameTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // dllPathLabel
            // 
            this.dllPathLabel.AutoSize = true;
            this.dllPathLabel.Location = new System.Drawing.Point(12, 37);
            this.dllPathLabel.Name = "dllPathLabel";
            this.dllPathLabel.Size = new System.Drawing.Size(48, 13);
            this.dllPathLabel.TabIndex = 2;
            this.dllPathLabel.Text = "Dll Path";
            // 
            // dllPathTextBox
            // 
            this.dllPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dllPathTextBox.Location = new System.Drawing.Point(121, 34);
            this.dllPathTextBox.Name = "dllPathTextBox";
            this.dllPathTextBox.Size = new System.Drawing.Size(436, 20);
            this.dllPathTextBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.dllPathTextBox, "Defines the DUT Manager DLL.");
            this.dllPathTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // dllBrowseButton
            // 
            this.dllBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dllBrowseButton.Location = new System.Drawing.Point(563, 33);
            this.dllBrowseButton.Name = "dllBrowseButton";
            this.dllBrowseButton.Size = new System.Drawing.Size(25, 22);
            this.dllBrowseButton.TabIndex = 4;
            this.dllBrowseButton.Text = "...";
            this.dllBrowseButton.Click += new System.EventHandler(this.dllBrowseButton_Click);
            // 
            // nvWriterDllPathLabel
            // 
            this.nvWriterDllPathLabel.AutoSize = true;
            this.nvWriterDllPathLabel.Location = new System.Drawing.Point(12, 63);
            this.nvWriterDllPathLabel.Name = "nvWriterDllPathLabel";
            this.nvWriterDllPathLabel.Size = new System.Drawing.Size(93, 13);
            this.nvWriterDllPathLabel.TabIndex = 5;
            this.nvWriterDllPathLabel.Text = "NV Writer Dll Path";
            // 
            // nvWriterDllPathTextBox
            // 
            this.nvWriterDllPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nvWriterDllPathTextBox.Location = new System.Drawing.Point(121, 60);
            this.nvWriterDllPathTextBox.Name = "nvWriterDllPathTextBox";
            this.nvWriterDllPathTextBox.Size = new System.Drawing.Size(436, 20);
            this.nvWriterDllPathTextBox.TabIndex = 6;
            this.toolTip1.SetToolTip(this.nvWriterDllPathTextBox, "Defines the NV Writer DLL (optional).");
            // 
            // nvWriterDllBrowseButton
            // 
            this.nvWriterDllBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nvWriterDllBrowseButton.Location = new System.Drawing.Point(563, 59);
            this.nvWriterDllBrowseButton.Name = "nvWriterDllBrowseButton";
            this.nvWriterDllBrowseButton.Size = new System.Drawing.Size(25, 22);
            this.nvWriterDllBrowseButton.TabIndex = 7;
            this.nvWriterDllBrowseButton.Text = "...";
            this.nvWriterDllBrowseButton.Click += new System.EventHandler(this.nvWriterDllBrowseButton_Click);
            // 
            // nvWriterResourceStringLabel
            // 
            this.nvWriterResourceStringLabel.AutoSize = true;
            this.nvWriterResourceStringLabel.Location = new System.Drawing.Point(12, 89);
            this.nvWriterResourceStringLabel.Name = "nvWriterResourceStringLabel";
            this.nvWriterResourceStringLabel.Size = new System.Drawing.Size(100, 13);
            this.nvWriterResourceStringLabel.TabIndex = 8;
            this.nvWriterResourceStringLabel.Text = "NV Writer Resource";
            // 
            // nvWriterResourceStringTextBox
            // 
            this.nvWriterResourceStringTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nvWriterResourceStringTextBox.Location = new System.Drawing.Point(121, 86);
            this.nvWriterResourceStringTextBox.Name = "nvWriterResourceStringTextBox";
            this.nvWriterResourceStringTextBox.Size = new System.Drawing.Size(467, 20);
            this.nvWriterResourceStringTextBox.TabIndex = 9;
            this.toolTip1.SetToolTip(this.nvWriterResourceStringTextBox, "Defines the resource string used by the NV Writer to access the NV Writer hardware.");
            // 
            // dutsLabel
            // 
            this.dutsLabel.AutoSize = true;
            this.dutsLabel.Location = new System.Drawing.Point(12, 115);
            this.dutsLabel.Name = "dutsLabel";
            this.dutsLabel.Size = new System.Drawing.Size(35, 13);
            this.dutsLabel.TabIndex = 10;
            this.dutsLabel.Text = "DUTs";
            // 
            // dutsDataGridView
            // 
            this.dutsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dccPortsColumn,
            this.devicePortsColumn,
            this.portTypesColumn,
            this.usePortNamesColumn,
            this.resourceStringColumn,
            this.psuIdColumn,
            this.dutIdColumn});
            this.dutsDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dutsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dutsDataGridView.Location = new System.Drawing.Point(12, 131);
            this.dutsDataGridView.Name = "dutsDataGridView";
            this.dutsDataGridView.Size = new System.Drawing.Size(576, 180);
            this.dutsDataGridView.TabIndex = 11;
            // 
            // dccPortsColumn
            // 
            this.dccPortsColumn.HeaderText = "DCC Port(s)";
            this.dccPortsColumn.Name = "dccPortsColumn";
            this.dccPortsColumn.Width = 80;
            this.dccPortsColumn.ToolTipText = "Comma-separated DCC port indexes (or names) of the DUT, for example 4,5.";
            // 
            // devicePortsColumn
            // 
            this.devicePortsColumn.HeaderText = "Device Port(s)";
            this.devicePortsColumn.Name = "devicePortsColumn";
            this.devicePortsColumn.Width = 80;
            this.devicePortsColumn.ToolTipText = "Comma-separated device port indexes, one for each DCC port (optional).";
            // 
            // portTypesColumn
            // 
            this.portTypesColumn.HeaderText = "Port Type(s)";
            this.portTypesColumn.Name = "portTypesColumn";
            this.portTypesColumn.Width = 80;
            this.portTypesColumn.ToolTipText = "Comma-separated port types (TDD or FDD), one for each DCC port (optional, default TDD).";
            // 
            // usePortNamesColumn
            // 
            this.usePortNamesColumn.HeaderText = "Port Names";
            this.usePortNamesColumn.Name = "usePortNamesColumn";
            this.usePortNamesColumn.Width = 65;
            this.usePortNamesColumn.ToolTipText = "Defines whether the DCC ports are given by name rather than by index.";
            // 
            // resourceStringColumn
            // 
            this.resourceStringColumn.HeaderText = "Resource String";
            this.resourceStringColumn.Name = "resourceStringColumn";
            this.resourceStringColumn.Width = 130;
            this.resourceStringColumn.ToolTipText = "Defines the resource string of the DUT.";
            // 
            // psuIdColumn
            // 
            this.psuIdColumn.HeaderText = "PSU ID";
            this.psuIdColumn.Name = "psuIdColumn";
            this.psuIdColumn.Width = 50;
            this.psuIdColumn.ToolTipText = "Defines the PSU index of the DUT (optional).";
            // 
            // dutIdColumn
            // 
            this.dutIdColumn.HeaderText = "DUT ID";
            this.dutIdColumn.Name = "dutIdColumn";
            this.dutIdColumn.Width = 50;
            this.dutIdColumn.ToolTipText = "Defines the DUT ID (optional).";
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(221, 318);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(302, 318);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "Cancel";
            // 
            // DutManagerEditForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(600, 350);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.dllPathLabel);
            this.Controls.Add(this.dllPathTextBox);
            this.Controls.Add(this.dllBrowseButton);
            this.Controls.Add(this.nvWriterDllPathLabel);
            this.Controls.Add(this.nvWriterDllPathTextBox);
            this.Controls.Add(this.nvWriterDllBrowseButton);
            this.Controls.Add(this.nvWriterResourceStringLabel);
            this.Controls.Add(this.nvWriterResourceStringTextBox);
            this.Controls.Add(this.dutsLabel);
            this.Controls.Add(this.dutsDataGridView);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(616, 384);
            this.Name = "DutManagerEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit DUT Manager Configuration";
            ((System.ComponentModel.ISupportInitialize)(this.dutsDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label dllPathLabel;
        private System.Windows.Forms.TextBox dllPathTextBox;
        private System.Windows.Forms.Button dllBrowseButton;
        private System.Windows.Forms.Label nvWriterDllPathLabel;
        private System.Windows.Forms.TextBox nvWriterDllPathTextBox;
        private System.Windows.Forms.Button nvWriterDllBrowseButton;
        private System.Windows.Forms.Label nvWriterResourceStringLabel;
        private System.Windows.Forms.TextBox nvWriterResourceStringTextBox;
        private System.Windows.Forms.Label dutsLabel;
        private System.Windows.Forms.DataGridView dutsDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn dccPortsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn devicePortsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn portTypesColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn usePortNamesColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn resourceStringColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn psuIdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dutIdColumn;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
