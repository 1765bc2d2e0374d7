namespace StitchEdit.Controls
{
    partial class BlockListItem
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.colorPanel = new System.Windows.Forms.Panel();
            this.numberLabel = new System.Windows.Forms.Label();
            this.blockPicBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.blockPicBox)).BeginInit();
            this.SuspendLayout();
            // 
            // colorPanel
            // 
            this.colorPanel.BackColor = System.Drawing.Color.Red;
            this.colorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.colorPanel.Location = new System.Drawing.Point(92, 19);
            this.colorPanel.Name = "colorPanel";
            this.colorPanel.Size = new System.Drawing.Size(32, 32);
            this.colorPanel.TabIndex = 1;
            this.colorPanel.Click += new System.EventHandler(this.colorPanel_Click);
            // 
            // numberLabel
            // 
            this.numberLabel.AutoSize = true;
            this.numberLabel.Location = new System.Drawing.Point(73, 28);
            this.numberLabel.Name = "numberLabel";
            this.numberLabel.Size = new System.Drawing.Size(13, 13);
            this.numberLabel.TabIndex = 2;
            this.numberLabel.Text = "1";
            this.numberLabel.Click += new System.EventHandler(this.numberLabel_Click);
            // 
            // blockPicBox
            // 
            this.blockPicBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.blockPicBox.Location = new System.Drawing.Point(3, 3);
            this.blockPicBox.Name = "blockPicBox";
            this.blockPicBox.Size = new System.Drawing.Size(64, 64);
            this.blockPicBox.TabIndex = 3;
            this.blockPicBox.TabStop = false;
            this.blockPicBox.Click += new System.EventHandler(this.blockPicBox_Click);
            // 
            // BlockListItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.blockPicBox);
            this.Controls.Add(this.numberLabel);
            this.Controls.Add(this.colorPanel);
            this.Name = "BlockListItem";
            this.Size = new System.Drawing.Size(180, 70);
            this.Click += new System.EventHandler(this.BlockListItem_Click);
            ((System.ComponentModel.ISupportInitialize)(this.blockPicBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel colorPanel;
        private System.Windows.Forms.Label numberLabel;
        private System.Windows.Forms.PictureBox blockPicBox;
    }
}
