namespace StitchEdit.Controls
{
    partial class DesignView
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

        private void InitializeComponent()
        {
            this.scrollBox = new System.Windows.Forms.Panel();
            this.designBox = new StitchEdit.Controls.DesignBox();
            this.lblUnits = new System.Windows.Forms.Label();
            this.rulerV = new StitchEdit.Controls.Ruler();
            this.rulerH = new StitchEdit.Controls.Ruler();
            this.scrollBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // scrollBox
            // 
            this.scrollBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollBox.AutoScroll = true;
            this.scrollBox.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.scrollBox.Controls.Add(this.designBox);
            this.scrollBox.Location = new System.Drawing.Point(20, 20);
            this.scrollBox.Name = "scrollBox";
            this.scrollBox.Size = new System.Drawing.Size(279, 279);
            this.scrollBox.TabIndex = 2;
            this.scrollBox.Scroll += new System.Windows.Forms.ScrollEventHandler(this.viewPort_Scroll);
            this.scrollBox.Resize += new System.EventHandler(this.viewPort_Resize);
            // 
            // designBox
            // 
            this.designBox.BackColor = System.Drawing.Color.White;
            this.designBox.Design = null;
            this.designBox.DrawQuality = 0;
            this.designBox.Location = new System.Drawing.Point(0, 0);
            this.designBox.Name = "designBox";
            this.designBox.SelectedBlock = -1;
            this.designBox.Size = new System.Drawing.Size(150, 150);
            this.designBox.TabIndex = 0;
            this.designBox.Visible = false;
            this.designBox.Zoom = 1D;
            this.designBox.Click += new System.EventHandler(this.designBox_Click);
            this.designBox.SizeChanged += new System.EventHandler(this.designBox_SizeChanged);
            // 
            // lblUnits
            // 
            this.lblUnits.AutoSize = true;
            this.lblUnits.Location = new System.Drawing.Point(0, 3);
            this.lblUnits.Name = "lblUnits";
            this.lblUnits.Size = new System.Drawing.Size(15, 13);
            this.lblUnits.TabIndex = 3;
            this.lblUnits.Text = "in";
            // 
            // rulerV
            // 
            this.rulerV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.rulerV.BackColor = System.Drawing.Color.White;
            this.rulerV.Dpu = 50D;
            this.rulerV.Location = new System.Drawing.Point(0, 20);
            this.rulerV.Name = "rulerV";
            this.rulerV.Offset = 0;
            this.rulerV.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.rulerV.Size = new System.Drawing.Size(20, 279);
            this.rulerV.TabIndex = 1;
            this.rulerV.Zoom = 1D;
            // 
            // rulerH
            // 
            this.rulerH.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rulerH.BackColor = System.Drawing.Color.White;
            this.rulerH.Dpu = 50D;
            this.rulerH.Location = new System.Drawing.Point(20, 0);
            this.rulerH.Name = "rulerH";
            this.rulerH.Offset = 0;
            this.rulerH.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.rulerH.Size = new System.Drawing.Size(279, 20);
            this.rulerH.TabIndex = 0;
            this.rulerH.Zoom = 1D;
            // 
            // DesignView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.scrollBox);
            this.Controls.Add(this.rulerV);
            this.Controls.Add(this.rulerH);
            this.Controls.Add(this.lblUnits);
            this.Name = "DesignView";
            this.Size = new System.Drawing.Size(298, 298);
            this.scrollBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Ruler rulerH;
        private Ruler rulerV;
        private System.Windows.Forms.Panel scrollBox;
        private System.Windows.Forms.Label lblUnits;
        private DesignBox designBox;
    }
}
