/*
 * A modal dialog that collects a rotation angle and a direction. The text box is kept in step with
 * the angle field: each edit is parsed, valid numbers are stored and invalid text is put back to
 * the last valid value. After the dialog closes with OK, the caller reads Angle and RightChecked.
 */
using System;
using System.Windows.Forms;

namespace StitchEdit
{
    public partial class CustomRotateForm : Form
    {
        private double angle;

        public CustomRotateForm()
        {
            InitializeComponent();
            angle = 45;
            // Setting Text raises TextChanged, which parses the text and stores 45 again.
            this.txtAngle.Text = angle.ToString();
        }

        public double Angle
        {
            get
            {
                return angle;
            }
        }

        public bool RightChecked
        {
            get
            {
                // Right is checked by default in the designer, so this is true unless Left was
                // chosen.
                return rdoRight.Checked;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Double.TryParse uses the current culture. Empty text also fails, so clearing the box
        /// restores the last angle; that assignment raises this handler again, and the second pass
        /// then succeeds.
        /// </summary>
        private void txtAngle_TextChanged(object sender, EventArgs e)
        {
            double result;
            bool ok = Double.TryParse(txtAngle.Text, out result);
            if (!ok)
            {
                this.txtAngle.Text = angle.ToString();
                return;
            }
            angle = result;
        }
    }
}
