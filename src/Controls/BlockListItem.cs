/*
 * Shows one block as a picture, a number and a color swatch, and turns clicks into events: clicks
 * on the background, the number or the picture raise Selected, and a click on the swatch raises
 * ColorSelected. The control never changes IsSelected itself, so the owner has to set it, for
 * example from a Selected handler, to get the highlight.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StitchEdit.Controls
{
    public partial class BlockListItem : UserControl
    {
        bool isSelected = false;

        public BlockListItem()
        {
            InitializeComponent();
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                if (isSelected)
                {
                    this.BackColor = SystemColors.Highlight;
                    this.ForeColor = SystemColors.HighlightText;
                }
                else
                {
                    this.BackColor = SystemColors.Window;
                    this.ForeColor = SystemColors.WindowText;
                }
            }
        }

        public Image Image
        {
            get { return blockPicBox.Image; }
            set { blockPicBox.Image = value; }
        }

        public Color Color
        {
            get { return colorPanel.BackColor; }
            set { colorPanel.BackColor = value; }
        }

        public int Number
        {
            // Parses the label text, which starts as "1" from the designer and otherwise holds
            // what the setter wrote, so the getter returns the last value set.
            get { return Convert.ToInt32( numberLabel.Text); }
            set { numberLabel.Text = value.ToString(); }
        }

        public event EventHandler Selected;

        private void BlockListItem_Click(object sender, EventArgs e)
        {
            // Handlers always receive the control itself as sender, never the child that was
            // clicked.
            if (Selected != null)
                Selected(this, EventArgs.Empty);
        }

        private void numberLabel_Click(object sender, EventArgs e)
        {
            if (Selected != null)
                Selected(this, EventArgs.Empty);
        }

        private void blockPicBox_Click(object sender, EventArgs e)
        {
            if (Selected != null)
                Selected(this, EventArgs.Empty);
        }

        public event EventHandler ColorSelected;

        private void colorPanel_Click(object sender, EventArgs e)
        {
            if (ColorSelected != null)
                ColorSelected(this, EventArgs.Empty);
        }
    }
}
