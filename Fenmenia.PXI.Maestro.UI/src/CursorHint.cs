using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
	/// <summary>
	/// Provides a little tool window next to the mouse cursor to confirm object drag and dropping.
	/// </summary>
	internal class CursorHint : System.Windows.Forms.Form
	{
		/// <summary>Indicates what might be done with the item beeing draged.</summary>
		internal enum DropAction
		{
			/// <summary>
			/// The order matches the default hint texts and images, so the numeric value of an
			/// action can be used as HintIndex.
			/// </summary>
			None = 0,			// Not a valid position to drop.
			InsertBefore,		// Very top area, insert item before this one
			InsertAfter,		// Very bottom area, insert item after this one
			InsertAsChild,		// Middle, insert item as child of this one
			Delete,				// Outside of the tree area, delete item
		}

		private System.Windows.Forms.ListBox hintListBox;
		private System.Windows.Forms.ImageList hintImageList;
		private int hintIndex;
		private PictureBox pictureboxHint;
		private Label labelHint;
        /// <summary>
        /// Kept hidden; it only holds the default hint texts.
        /// </summary>
        private ListBox listboxHints;
        private ImageList imagelistHints;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Create a new hint dialog.
		/// </summary>
		public CursorHint()
		{
            InitializeComponent();

			// Each setter calls ReDisplay, so the window is sized for hint 0 as soon as it is
			// created.
			HintImages = imagelistHints;
			HintText   = listboxHints;
		}


        /// <summary>
        /// Create a new hint dialog with specific hints.
        /// </summary>
        /// <param name="hintImages"></param>
        /// <param name="hintText"></param>
        public CursorHint(ImageList hintImages, ListBox hintText) : this()
        {
            // The fields are set directly, bypassing the setters, so nothing is redrawn with these
            // lists until a property is set again.
            hintImageList = hintImages;
            hintListBox = hintText;
        }

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CursorHint));
            this.pictureboxHint = new System.Windows.Forms.PictureBox();
            this.labelHint = new System.Windows.Forms.Label();
            this.listboxHints = new System.Windows.Forms.ListBox();
            this.imagelistHints = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // pictureboxHint
            // 
            this.pictureboxHint.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxHint.Location = new System.Drawing.Point(0, 0);
            this.pictureboxHint.Name = "pictureboxHint";
            this.pictureboxHint.Size = new System.Drawing.Size(32, 32);
            this.pictureboxHint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureboxHint.TabIndex = 0;
            this.pictureboxHint.TabStop = false;
            // 
            // labelHint
            // 
            this.labelHint.AutoSize = true;
            this.labelHint.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labelHint.Location = new System.Drawing.Point(48, 0);
            this.labelHint.Name = "labelHint";
            this.labelHint.Size = new System.Drawing.Size(24, 16);
            this.labelHint.TabIndex = 1;
            this.labelHint.Text = "Hint";
            // 
            // listboxHints
            // 
            this.listboxHints.Items.AddRange(new object[] {
            "No drop action allowed.",
            "Insert above.",
            "Insert below.",
            "Insert as a child.",
            "Delete."});
            this.listboxHints.Location = new System.Drawing.Point(8, 88);
            this.listboxHints.Name = "listboxHints";
            this.listboxHints.Size = new System.Drawing.Size(192, 108);
            this.listboxHints.TabIndex = 2;
            this.listboxHints.Visible = false;
            // 
            // imagelistHints
            // 
            this.imagelistHints.ImageSize = new System.Drawing.Size(17, 17);
            this.imagelistHints.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagelistHints.ImageStream")));
            this.imagelistHints.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // CursorHint
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(334, 206);
            this.ControlBox = false;
            this.Controls.Add(this.listboxHints);
            this.Controls.Add(this.labelHint);
            this.Controls.Add(this.pictureboxHint);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CursorHint";
            this.ShowInTaskbar = false;
            this.TransparencyKey = System.Drawing.Color.Magenta;
            this.ResumeLayout(false);

		}
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Get or set the list of possible hits.</summary>
        public ListBox HintText
		{
			get { return hintListBox; }
			set 
			{ 
				hintListBox = value; 
				ReDisplay();
			}
		}

		/// <summary>Get or set the list of possible icons.</summary>
		public ImageList HintImages
		{
			get { return hintImageList; }
			set 
			{ 
				hintImageList = value; 
				ReDisplay();
			}
		}

		/// <summary>Get or set the currently displayed hint/icon.</summary>
		public int HintIndex
		{
			get { return hintIndex; }
			set
			{
				hintIndex = value;
				ReDisplay();
			}
		}

		/// <summary>
		/// Refresh the display.
		/// </summary>
		private void ReDisplay()
		{
			// Defaults
			int w		= 0;
			int h		= 0;
			bool hasImg = false;
			bool hasTxt = false;

			// Image available?
			if (hintImageList != null)
				hasImg = (hintIndex < hintImageList.Images.Count);

			// Hint available?
			if (hintListBox != null)
				hasTxt = (hintIndex < hintListBox.Items.Count);
            
			pictureboxHint.Visible = hasImg;
			labelHint.Visible      = hasTxt;

			// Is there an image to display?
			if (hasImg)
			{
				Image img   = hintImageList.Images[hintIndex];
				pictureboxHint.Image = img;
				w = img.Width;
				h = img.Height;
			}

			// Slightly increase vertical size
			h += 2;

			// Is there a hint to display?
			if (hasTxt)
			{
				labelHint.Text = (string)hintListBox.Items[hintIndex];
				labelHint.Left = w;

				// Vertical size for the form
				if (labelHint.Height > h)
					h = labelHint.Height;

				// Align label text in the middle of form
				labelHint.Top = (h - labelHint.Height+1) / 2;

				// Horzontal size for the form
				w += labelHint.Width;
			}

			// Overall size
			this.Height = h;
			// The width is the image width plus the label width, because the label starts where
			// the image ends.
			this.Width  = w;
		}
	}
}
