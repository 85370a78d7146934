/*
 * Lets the user pick one trace for the parent TraceDisplayForm through five drop-down lists: DUT,
 * test point, trace, result type and index. Each list is refilled from the parent form when it
 * opens or its selection changes, and the earlier selection is kept if it is still in the list. A
 * user's choice is passed to the parent's matching Update method. SetNewTrace goes the other way,
 * pushing a trace into all five lists from top to bottom. The shared ignoreSelctionChange flag
 * stops the handlers from reacting while a refill puts the old selection back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    public class TraceSelectControl : UserControl
    {
        /// <summary>
        /// Lets the DUT list show the text from TraceDisplayForm.CreateDutText (ComboBox shows
        /// ToString when no DisplayMember is set), while matching code compares the wrapped Dut
        /// with ==.
        /// </summary>
        private class DutEntryWrapper
        {
            private ScreenResultWriter.DutContext dut;
            public DutEntryWrapper(ScreenResultWriter.DutContext dut)
            {
                this.dut = dut;
            }
            public ScreenResultWriter.DutContext Dut
            {
                get
                {
                    return this.dut;
                }
            }
            public override string ToString()
            {
                return TraceDisplayForm.CreateDutText(this.dut);
            }
        }

        private TraceDisplayForm parentForm;
        private ITraceDisplayData currentTrace;
        /// <summary>
        /// Set to true only while an Update*ComboBox method restores the earlier selection, so the
        /// SelectedIndexChanged handlers return early instead of refilling again and notifying the
        /// parent.
        /// </summary>
        private bool ignoreSelctionChange;
        /// <summary>
        /// Vertical distance from the index row to the result-type row, taken after
        /// InitializeComponent; with the designer positions this is 88 - 115 = -27.
        /// </summary>
        private int heightAdjustment;

        private IContainer components;
        private Label label1;
        private ComboBox dutComboBox;
        private ComboBox testPointComboBox;
        private Label label3;
        private ComboBox traceComboBox;
        private Label label4;
        private ComboBox resultTypeComboBox;
        private Label label5;
        private ComboBox indexComboBox;
        private Label indexLabel;

        public TraceSelectControl()
        {
            InitializeComponent();
            
            heightAdjustment = resultTypeComboBox.Location.Y - indexComboBox.Location.Y;
        }

        /// <summary>
        /// Returns 0 while the index list is visible, otherwise the negative row offset (-27 with
        /// the designer layout). Visible reads false while the control itself is not shown, so the
        /// offset is returned then too.
        /// </summary>
        public int HeightAdjustment
        {
            get
            {
                if (indexComboBox.Visible)
                {
                    return 0;
                }
                
                return heightAdjustment;
            }
        }

        /// <summary>
        /// Write-only; must be set before any list is refilled or changed, because every refill and
        /// every forwarded choice calls this form.
        /// </summary>
        public TraceDisplayForm TraceDisplayForm
        {
            set
            {
                this.parentForm = value;
            }
        }

        /// <summary>
        /// Each list is refilled from the parent before its value is set, so the item to select is
        /// in the list. These assignments are not under ignoreSelctionChange, so an index change
        /// here also runs the list's handler, which refills it and forwards the value to the parent
        /// form.
        /// </summary>
        internal void SetNewTrace(ITraceDisplayData trace)
        {
            this.currentTrace = trace;
            // A null trace clears the four upper selections and resets the index label, but leaves
            // the index list as it is.
            if (trace == null)
            {
                this.dutComboBox.SelectedItem = null;
                this.testPointComboBox.SelectedItem = null;
                this.traceComboBox.SelectedItem = null;
                this.resultTypeComboBox.SelectedItem = null;
                this.indexLabel.Text = "Index";
                return;
            }
            this.UpdateDutComboBox();
            // The DUT is found by comparing the wrapped context, because UpdateDutComboBox builds
            // new wrappers each time. With no match, the selection stays as the refill restored
            // it.
            foreach (DutEntryWrapper dutEntry in this.dutComboBox.Items)
            {
                if (dutEntry.Dut == trace.DutContext)
                {
                    this.dutComboBox.SelectedItem = dutEntry;
                    break;
                }
            }
            this.UpdateTestPointComboBox();
            this.testPointComboBox.SelectedItem = trace.TestPointContext;
            this.UpdateTraceComboBox();
            this.traceComboBox.SelectedItem = trace.Name;
            this.UpdateResultTypeComboBox();
            // The list holds display strings, not enum values, so the trace's result type is
            // converted first.
            this.resultTypeComboBox.SelectedItem = TypeConversion.ConvertTypeToDisplayString(trace.ResultType);
            UpdateIndexComboBox();
            // The label takes the trace's own index name, and the index is then selected by its
            // string form.
            this.indexLabel.Text = trace.IndexName;
            this.indexComboBox.SelectedItem = trace.IndexString;
        }

        /// <summary>
        /// With init true, the current state is treated as visible. A hide request is then applied
        /// even if Visible already reads false, and a show request does nothing. Without init, the
        /// label and list change only when the requested state differs from the list's Visible
        /// value.
        /// </summary>
        public void SetIndexVisible(bool visible, bool init)
        {
            bool current = this.indexComboBox.Visible;
            if (init)
            {
                current = true;
            }
            if (current != visible)
            {
                this.indexComboBox.Visible = visible;
                this.indexLabel.Visible = visible;
            }
        }

        #region private event handlers

        /// <summary>
        /// Each handler first refills its list from the parent, with the selection restored under
        /// the flag. It then forwards the selected value, and does nothing more when nothing is
        /// selected.
        /// </summary>
        private void dutComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ignoreSelctionChange)
            {
                return;
            }

            this.UpdateDutComboBox();
            DutEntryWrapper dutEntry = this.dutComboBox.SelectedItem as DutEntryWrapper;
            if (dutEntry != null)
            {
                this.parentForm.UpdateCurrentDut(dutEntry.Dut);
            }
        }

        private void testPointComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ignoreSelctionChange)
            {
                return;
            }
            
            this.UpdateTestPointComboBox();
            object item = this.testPointComboBox.SelectedItem;
            if (item != null)
            {
                // Items in this list are always added as strings, so the cast holds.
                string text = (string)item;
                this.parentForm.UpdateCurrentContextName(text);
            }
        }

        private void traceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ignoreSelctionChange)
            {
                return;
            }
            
            this.UpdateTraceComboBox();
            object item = this.traceComboBox.SelectedItem;
            if (item != null)
            {
                string text = (string)item;
                this.parentForm.UpdateCurrentTraceName(text);
            }
        }

        private void resultTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ignoreSelctionChange)
            {
                return;
            }
            this.UpdateResultTypeComboBox();
            object item = this.resultTypeComboBox.SelectedItem;
            if (item != null)
            {
                string text = (string)item;
                // Turns the display string back into the enum value before passing it to the
                // parent form.
                this.parentForm.UpdateCurrentResultType((afPt_ResultType_t)TypeConversion.ConvertDisplayStringToType(text, typeof(afPt_ResultType_t)));
            }
        }

        private void indexComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ignoreSelctionChange)
            {
                return;
            }
            this.UpdateIndexComboBox();
            object item = this.indexComboBox.SelectedItem;
            if (item != null)
            {
                string text = (string)item;
                this.parentForm.UpdateCurrentIndex(text);
            }
        }

        /// <summary>
        /// Refreshing on DropDown lets the opened list show the parent's current data, not the data
        /// from when it was last filled.
        /// </summary>
        private void dutComboBox_DropDown(object sender, EventArgs e)
        {
            this.UpdateDutComboBox();
        }

        /// <summary>
        /// When the parent returns null, the list stays empty and the earlier selection is dropped.
        /// Otherwise the earlier DUT is selected again by its wrapped context.
        /// </summary>
        private void UpdateDutComboBox()
        {
            DutEntryWrapper prevDutEntry = this.dutComboBox.SelectedItem as DutEntryWrapper;
            this.dutComboBox.Items.Clear();
            List<ScreenResultWriter.DutContext> dutList = this.parentForm.GetCurrentDutList();
            if (dutList == null)
            {
                return;
            }
            
            foreach (ScreenResultWriter.DutContext dutEntry in dutList)
            {
                this.dutComboBox.Items.Add(new DutEntryWrapper(dutEntry));
            }
            try
            {
                // Set before the selection is restored, so dutComboBox_SelectedIndexChanged
                // returns early rather than calling this method again; finally clears the flag
                // even if the assignment throws.
                this.ignoreSelctionChange = true;
                if (prevDutEntry != null)
                {
                    foreach (DutEntryWrapper dutEntry2 in this.dutComboBox.Items)
                    {
                        if (dutEntry2.Dut == prevDutEntry.Dut)
                        {
                            this.dutComboBox.SelectedItem = dutEntry2;
                            break;
                        }
                    }
                }
            }
            finally
            {
                this.ignoreSelctionChange = false;
            }
        }

        private void testPointComboBox_DropDown(object sender, EventArgs e)
        {
            this.UpdateTestPointComboBox();
        }

        /// <summary>
        /// Same pattern as UpdateDutComboBox. The earlier item is put back by SelectedItem, which
        /// looks it up by equality, so a string with equal text is enough; if it is gone, nothing
        /// is selected.
        /// </summary>
        private void UpdateTestPointComboBox()
        {
            object prevSelectedItem = this.testPointComboBox.SelectedItem;
            this.testPointComboBox.Items.Clear();
            List<string> contextNames = this.parentForm.GetCurrentContextNames();
            if (contextNames == null)
            {
                return;
            }
            foreach (string contextName in contextNames)
            {
                this.testPointComboBox.Items.Add(contextName);
            }
            try
            {
                this.ignoreSelctionChange = true;
                this.testPointComboBox.SelectedItem = prevSelectedItem;
            }
            finally
            {
                this.ignoreSelctionChange = false;
            }
        }

        private void traceComboBox_DropDown(object sender, EventArgs e)
        {
            this.UpdateTraceComboBox();
        }

        private void UpdateTraceComboBox()
        {
            object prevSelectedItem = this.traceComboBox.SelectedItem;
            this.traceComboBox.Items.Clear();
            List<string> traceNames = this.parentForm.GetCurrentTraceNames();
            if (traceNames == null)
            {
                return;
            }
            foreach (string traceName in traceNames)
            {
                this.traceComboBox.Items.Add(traceName);
            }
            try
            {
                this.ignoreSelctionChange = true;
                this.traceComboBox.SelectedItem = prevSelectedItem;
            }
            finally
            {
                this.ignoreSelctionChange = false;
            }
        }

        private void resultTypeComboBox_DropDown(object sender, EventArgs e)
        {
            this.UpdateResultTypeComboBox();
        }

        /// <summary>
        /// The earlier selection is a display string, and it matches because the same conversion is
        /// used when the list is refilled.
        /// </summary>
        private void UpdateResultTypeComboBox()
        {
            object prevSelectedItem = this.resultTypeComboBox.SelectedItem;
            this.resultTypeComboBox.Items.Clear();
            List<afPt_ResultType_t> types = this.parentForm.GetCurrentResultTypes();
            if (types == null)
            {
                return;
            }
            foreach (afPt_ResultType_t type in types)
            {
                this.resultTypeComboBox.Items.Add(TypeConversion.ConvertTypeToDisplayString(type));
            }
            try
            {
                this.ignoreSelctionChange = true;
                this.resultTypeComboBox.SelectedItem = prevSelectedItem;
            }
            finally
            {
                this.ignoreSelctionChange = false;
            }
        }

        private void indexComboBox_DropDown(object sender, EventArgs e)
        {
            this.UpdateIndexComboBox();
        }

        /// <summary>
        /// Fills the list with the parent's index strings. SetNewTrace then selects the trace's
        /// IndexString from these.
        /// </summary>
        private void UpdateIndexComboBox()
        {
            object prevSelectedItem = this.indexComboBox.SelectedItem;
            this.indexComboBox.Items.Clear();
            List<string> indexValues = this.parentForm.GetCurrentIndexStrings();
            if (indexValues == null)
            {
                return;
            }
            foreach (string indexValue in indexValues)
            {
                this.indexComboBox.Items.Add(indexValue);
            }
            try
            {
                this.ignoreSelctionChange = true;
                this.indexComboBox.SelectedItem = prevSelectedItem;
            }
            finally
            {
                this.ignoreSelctionChange = false;
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer component container before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out five label and list rows 27 pixels apart; HeightAdjustment depends on this
        /// spacing. Each list is DropDownList, so only listed items can be selected, and each wires
        /// both SelectedIndexChanged and DropDown.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.dutComboBox = new ComboBox();
            this.testPointComboBox = new ComboBox();
            this.label3 = new Label();
            this.traceComboBox = new ComboBox();
            this.label4 = new Label();
            this.resultTypeComboBox = new ComboBox();
            this.label5 = new Label();
            this.indexComboBox = new ComboBox();
            this.indexLabel = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(88, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Result Set (DUT)";
            // 
            // dutComboBox
            // 
            this.dutComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dutComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.dutComboBox.FormattingEnabled = true;
            this.dutComboBox.Location = new Point(110, 7);
            this.dutComboBox.Name = "dutComboBox";
            this.dutComboBox.Size = new Size(157, 21);
            this.dutComboBox.TabIndex = 1;
            this.dutComboBox.SelectedIndexChanged += new EventHandler(this.dutComboBox_SelectedIndexChanged);
            this.dutComboBox.DropDown += new EventHandler(this.dutComboBox_DropDown);
            // 
            // testPointComboBox
            // 
            this.testPointComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.testPointComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.testPointComboBox.FormattingEnabled = true;
            this.testPointComboBox.Location = new Point(110, 34);
            this.testPointComboBox.Name = "testPointComboBox";
            this.testPointComboBox.Size = new Size(157, 21);
            this.testPointComboBox.TabIndex = 5;
            this.testPointComboBox.SelectedIndexChanged += new EventHandler(this.testPointComboBox_SelectedIndexChanged);
            this.testPointComboBox.DropDown += new EventHandler(this.testPointComboBox_DropDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(9, 37);
            this.label3.Name = "label3";
            this.label3.Size = new Size(55, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Test Point";
            // 
            // traceComboBox
            // 
            this.traceComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.traceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.traceComboBox.FormattingEnabled = true;
            this.traceComboBox.Location = new Point(110, 61);
            this.traceComboBox.Name = "traceComboBox";
            this.traceComboBox.Size = new Size(157, 21);
            this.traceComboBox.TabIndex = 7;
            this.traceComboBox.SelectedIndexChanged += new EventHandler(this.traceComboBox_SelectedIndexChanged);
            this.traceComboBox.DropDown += new EventHandler(this.traceComboBox_DropDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(9, 64);
            this.label4.Name = "label4";
            this.label4.Size = new Size(35, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Trace";
            // 
            // resultTypeComboBox
            // 
            this.resultTypeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.resultTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.resultTypeComboBox.FormattingEnabled = true;
            this.resultTypeComboBox.Location = new Point(110, 88);
            this.resultTypeComboBox.Name = "resultTypeComboBox";
            this.resultTypeComboBox.Size = new Size(157, 21);
            this.resultTypeComboBox.TabIndex = 9;
            this.resultTypeComboBox.SelectedIndexChanged += new EventHandler(this.resultTypeComboBox_SelectedIndexChanged);
            this.resultTypeComboBox.DropDown += new EventHandler(this.resultTypeComboBox_DropDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(9, 91);
            this.label5.Name = "label5";
            this.label5.Size = new Size(64, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Result Type";
            // 
            // indexComboBox
            // 
            this.indexComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.indexComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.indexComboBox.FormattingEnabled = true;
            this.indexComboBox.Location = new Point(110, 115);
            this.indexComboBox.Name = "indexComboBox";
            this.indexComboBox.Size = new Size(157, 21);
            this.indexComboBox.TabIndex = 11;
            this.indexComboBox.SelectedIndexChanged += new EventHandler(this.indexComboBox_SelectedIndexChanged);
            this.indexComboBox.DropDown += new EventHandler(this.indexComboBox_DropDown);
            // 
            // indexLabel
            // 
            this.indexLabel.AutoSize = true;
            this.indexLabel.Location = new Point(9, 118);
            this.indexLabel.Name = "indexLabel";
            this.indexLabel.Size = new Size(33, 13);
            this.indexLabel.TabIndex = 10;
            this.indexLabel.Text = "Index";
            // 
            // TraceSelectControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.indexComboBox);
            this.Controls.Add(this.indexLabel);
            this.Controls.Add(this.resultTypeComboBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.traceComboBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.testPointComboBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dutComboBox);
            this.Controls.Add(this.label1);
            this.Name = "TraceSelectControl";
            this.Size = new Size(277, 144);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
