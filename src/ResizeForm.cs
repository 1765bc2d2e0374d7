/*
 * Dialog that lets the user enter a new width and height and turns them into scale factors. The
 * caller sets IsMetric, StartWidth and StartHeight, shows the dialog, and reads ScaleX and ScaleY
 * when the result is OK. Each text box handler parses its value, updates its scale, and, while
 * proportions are constrained, copies that scale to the other axis and writes the other box.
 * Writing the other box raises that box's handler in turn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using StitchEdit.Emb;

namespace StitchEdit
{
	public class ResizeForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.Windows.Forms.GroupBox grpOriginal;
		private System.Windows.Forms.Label lblOldHeight;
		private System.Windows.Forms.Label lblOldWidth;
		private System.Windows.Forms.GroupBox grpNew;
		private System.Windows.Forms.TextBox txtHeight;
		private System.Windows.Forms.TextBox txtWidth;
		private System.Windows.Forms.Label lblNewHeight;
		private System.Windows.Forms.Label lblNewWidth;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblUnits2;
		private System.Windows.Forms.Label lblUnits1;
		private System.Windows.Forms.CheckBox chkConstrain;

		#region Designer

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResizeForm));
            this.grpOriginal = new System.Windows.Forms.GroupBox();
            this.lblOldHeight = new System.Windows.Forms.Label();
            this.lblOldWidth = new System.Windows.Forms.Label();
            this.grpNew = new System.Windows.Forms.GroupBox();
            this.chkConstrain = new System.Windows.Forms.CheckBox();
            this.lblUnits2 = new System.Windows.Forms.Label();
            this.lblUnits1 = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.lblNewHeight = new System.Windows.Forms.Label();
            this.lblNewWidth = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpOriginal.SuspendLayout();
            this.grpNew.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpOriginal
            // 
            this.grpOriginal.Controls.Add(this.lblOldHeight);
            this.grpOriginal.Controls.Add(this.lblOldWidth);
            this.grpOriginal.Location = new System.Drawing.Point(12, 12);
            this.grpOriginal.Name = "grpOriginal";
            this.grpOriginal.Size = new System.Drawing.Size(220, 91);
            this.grpOriginal.TabIndex = 0;
            this.grpOriginal.TabStop = false;
            this.grpOriginal.Text = "Original Size";
            // 
            // lblOldHeight
            // 
            this.lblOldHeight.AutoSize = true;
            this.lblOldHeight.Location = new System.Drawing.Point(38, 56);
            this.lblOldHeight.Name = "lblOldHeight";
            this.lblOldHeight.Size = new System.Drawing.Size(41, 13);
            this.lblOldHeight.TabIndex = 2;
            this.lblOldHeight.Text = "Height:";
            // 
            // lblOldWidth
            // 
            this.lblOldWidth.AutoSize = true;
            this.lblOldWidth.Location = new System.Drawing.Point(41, 28);
            this.lblOldWidth.Name = "lblOldWidth";
            this.lblOldWidth.Size = new System.Drawing.Size(38, 13);
            this.lblOldWidth.TabIndex = 1;
            this.lblOldWidth.Text = "Width:";
            // 
            // grpNew
            // 
            this.grpNew.Controls.Add(this.chkConstrain);
            this.grpNew.Controls.Add(this.lblUnits2);
            this.grpNew.Controls.Add(this.lblUnits1);
            this.grpNew.Controls.Add(this.txtHeight);
            this.grpNew.Controls.Add(this.txtWidth);
            this.grpNew.Controls.Add(this.lblNewHeight);
            this.grpNew.Controls.Add(this.lblNewWidth);
            this.grpNew.Location = new System.Drawing.Point(12, 109);
            this.grpNew.Name = "grpNew";
            this.grpNew.Size = new System.Drawing.Size(220, 121);
            this.grpNew.TabIndex = 0;
            this.grpNew.TabStop = false;
            this.grpNew.Text = "New Size";
            // 
            // chkConstrain
            // 
            this.chkConstrain.AutoSize = true;
            this.chkConstrain.Checked = true;
            this.chkConstrain.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkConstrain.Location = new System.Drawing.Point(52, 96);
            this.chkConstrain.Name = "chkConstrain";
            this.chkConstrain.Size = new System.Drawing.Size(126, 17);
            this.chkConstrain.TabIndex = 8;
            this.chkConstrain.Text = "Constrain Proportions";
            this.chkConstrain.UseVisualStyleBackColor = true;
            // 
            // lblUnits2
            // 
            this.lblUnits2.AutoSize = true;
            this.lblUnits2.Location = new System.Drawing.Point(151, 59);
            this.lblUnits2.Name = "lblUnits2";
            this.lblUnits2.Size = new System.Drawing.Size(21, 13);
            this.lblUnits2.TabIndex = 7;
            this.lblUnits2.Text = "cm";
            // 
            // lblUnits1
            // 
            this.lblUnits1.AutoSize = true;
            this.lblUnits1.Location = new System.Drawing.Point(151, 28);
            this.lblUnits1.Name = "lblUnits1";
            this.lblUnits1.Size = new System.Drawing.Size(21, 13);
            this.lblUnits1.TabIndex = 6;
            this.lblUnits1.Text = "cm";
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new System.Drawing.Point(75, 56);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(70, 20);
            this.txtHeight.TabIndex = 5;
            this.txtHeight.TextChanged += new System.EventHandler(this.txtHeight_TextChanged);
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new System.Drawing.Point(75, 25);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(70, 20);
            this.txtWidth.TabIndex = 3;
            this.txtWidth.TextChanged += new System.EventHandler(this.txtWidth_TextChanged);
            // 
            // lblNewHeight
            // 
            this.lblNewHeight.AutoSize = true;
            this.lblNewHeight.Location = new System.Drawing.Point(28, 59);
            this.lblNewHeight.Name = "lblNewHeight";
            this.lblNewHeight.Size = new System.Drawing.Size(41, 13);
            this.lblNewHeight.TabIndex = 4;
            this.lblNewHeight.Text = "Height:";
            // 
            // lblNewWidth
            // 
            this.lblNewWidth.AutoSize = true;
            this.lblNewWidth.Location = new System.Drawing.Point(31, 28);
            this.lblNewWidth.Name = "lblNewWidth";
            this.lblNewWidth.Size = new System.Drawing.Size(38, 13);
            this.lblNewWidth.TabIndex = 3;
            this.lblNewWidth.Text = "Width:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(44, 252);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Ok";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(125, 252);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ResizeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(244, 287);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpNew);
            this.Controls.Add(this.grpOriginal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResizeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Resize Design";
            this.grpOriginal.ResumeLayout(false);
            this.grpOriginal.PerformLayout();
            this.grpNew.ResumeLayout(false);
            this.grpNew.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

		#region member variables, properties

        /// <summary>
        /// Only UpdateUnits reads this field. Switching units relabels the boxes but converts no
        /// numbers.
        /// </summary>
        private bool isMetric;
        private double startWidth;
        private double startHeight;
        /// <summary>
        /// Holds the last height that parsed, so that an invalid edit can be put back.
        /// </summary>
        private double newHeight;
        private double newWidth;
        /// <summary>
        /// Ratio of the typed size to the start size. It stays 1.0 until a box changes, and it is
        /// kept even after Cancel, so the caller should check DialogResult.
        /// </summary>
        private double scaleX;
        private double scaleY;

        
		

        public ResizeForm()
        {
			InitializeComponent();

            isMetric = true;
			UpdateUnits();

            startWidth = 0.0;
            startHeight = 0.0;
            newWidth = 0.0;
            newHeight = 0.0;
            scaleX = 1.0;
            scaleY = 1.0;
        }
        

        /// <summary>
        /// Handles updating the unit labels.
        /// </summary>
        private void UpdateUnits()
        {
            if(isMetric)
            {
                lblUnits1.Text = "cm";
                lblUnits2.Text = "cm";
            }
            else
            {
                lblUnits1.Text = "inches";
                lblUnits2.Text = "inches";
            }
        }

        /// <summary>
        /// If false, units are in inches.  If true, units are in cm.
        /// </summary>
        public bool IsMetric
        {
            get { return isMetric; }
            set { isMetric = value; UpdateUnits(); }
        }

        public double StartWidth
        {
            get { return startWidth; }
            set 
            {
                startWidth = value;
                lblOldWidth.Text = "Width:  " + startWidth.ToString(); 
                newWidth = value;
                // Writing the box raises txtWidth_TextChanged, which divides by startWidth. That
                // is why startWidth is assigned before this line. With constrain on, the handler
                // also rewrites the height box from startHeight.
                txtWidth.Text = newWidth.ToString();
                
            }
        }

        public double StartHeight
        {
            get { return startHeight; }
            set 
            {
                startHeight = value;
                lblOldHeight.Text = "Height:  " + startHeight.ToString();
                newHeight = value;
                txtHeight.Text = newHeight.ToString();
            }
        }

        public double ScaleX
        {
            get { return scaleX; }
        }

        public double ScaleY
        {
            get { return scaleY; }
        }

		#endregion

		#region Controls

        private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

        /// <summary>
        /// OK only closes the dialog, because the scales were already updated while the user typed.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

        private void txtWidth_TextChanged(object sender, System.EventArgs e)
        {
            //Make sure we have a valid new width
            double w;
            bool success = double.TryParse(txtWidth.Text, out w);
            if(!success)
            {
                // A text that fails to parse, including an emptied box, is replaced at once by the
                // last good width. That replacement raises this handler again with text that
                // parses.
                txtWidth.Text = newWidth.ToString();
                return;
            }
            
            newWidth = w;
            // For example, a start width of 10 with 15 typed gives scaleX 1.5. With constrain on
            // and a start height of 8, the height box then gets 12.
            scaleX = newWidth / startWidth;

            if (chkConstrain.Checked)
            {
                scaleY = scaleX;
                newHeight = startHeight * scaleY;
                //Round
                newHeight = Math.Round(newHeight, 2);
                // This fires txtHeight_TextChanged, which recomputes scaleY from the rounded text.
                txtHeight.Text = newHeight.ToString();

            }

      
        }
        
        private void txtHeight_TextChanged(object sender, System.EventArgs e)
        {

            //Make sure we have a valid new height
            double w;
            bool success = double.TryParse(txtHeight.Text, out w);
            if (!success)
            {
                txtHeight.Text = newHeight.ToString();
                return;
            }

            newHeight = w;
            // These are doubles, so a startHeight of 0 gives infinity or NaN here instead of
            // throwing an exception.
            scaleY = newHeight / startHeight;
            if (chkConstrain.Checked)
            {
                scaleX = scaleY;
                newWidth = startWidth * scaleX;
                //Round
                newWidth = Math.Round(newWidth, 2);
                txtWidth.Text = newWidth.ToString();

            }
        }
        
        #endregion


    }
}
