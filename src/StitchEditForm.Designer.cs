namespace StitchEdit
{
    partial class StitchEditForm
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
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomInMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fitScreenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rulersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.metricMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quality0MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quality1MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quality2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backColorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replayMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.playMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.designMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.flipHorizMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flipVertMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rotateRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rotateLeftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customRotateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resizeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeBlockMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blockList = new System.Windows.Forms.FlowLayoutPanel();
            this.designView = new StitchEdit.Controls.DesignView();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.viewMenu,
            this.replayMenu,
            this.designMenu});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(784, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openMenuItem,
            this.saveAsMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.exitMenuItem});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "&File";
            // 
            // openMenuItem
            // 
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openMenuItem.Text = "&Open...";
            this.openMenuItem.Click += new System.EventHandler(this.openMenuItem_Click);
            // 
            // saveAsMenuItem
            // 
            this.saveAsMenuItem.Name = "saveAsMenuItem";
            this.saveAsMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveAsMenuItem.Text = "Save &As...";
            this.saveAsMenuItem.Click += new System.EventHandler(this.saveAsMenuItem_Click);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // viewMenu
            // 
            this.viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInMenuItem,
            this.zoomOutMenuItem,
            this.fitScreenMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.rulersMenuItem,
            this.metricMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.quality0MenuItem,
            this.quality1MenuItem,
            this.quality2MenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.backColorMenuItem});
            this.viewMenu.Name = "viewMenu";
            this.viewMenu.Text = "&View";
            // 
            // zoomInMenuItem
            // 
            this.zoomInMenuItem.Name = "zoomInMenuItem";
            this.zoomInMenuItem.Text = "Zoom &In";
            this.zoomInMenuItem.Click += new System.EventHandler(this.zoomInMenuItem_Click);
            // 
            // zoomOutMenuItem
            // 
            this.zoomOutMenuItem.Name = "zoomOutMenuItem";
            this.zoomOutMenuItem.Text = "Zoom &Out";
            this.zoomOutMenuItem.Click += new System.EventHandler(this.zoomOutMenuItem_Click);
            // 
            // fitScreenMenuItem
            // 
            this.fitScreenMenuItem.Name = "fitScreenMenuItem";
            this.fitScreenMenuItem.Text = "&Fit to Screen";
            this.fitScreenMenuItem.Click += new System.EventHandler(this.fitScreenMenuItem_Click);
            // 
            // rulersMenuItem
            // 
            this.rulersMenuItem.Checked = true;
            this.rulersMenuItem.CheckOnClick = true;
            this.rulersMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rulersMenuItem.Name = "rulersMenuItem";
            this.rulersMenuItem.Text = "&Rulers";
            this.rulersMenuItem.Click += new System.EventHandler(this.rulersMenuItem_Click);
            // 
            // metricMenuItem
            // 
            this.metricMenuItem.CheckOnClick = true;
            this.metricMenuItem.Name = "metricMenuItem";
            this.metricMenuItem.Text = "&Metric Units";
            this.metricMenuItem.Click += new System.EventHandler(this.metricMenuItem_Click);
            // 
            // quality0MenuItem
            // 
            this.quality0MenuItem.Checked = true;
            this.quality0MenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.quality0MenuItem.Name = "quality0MenuItem";
            this.quality0MenuItem.Tag = 0;
            this.quality0MenuItem.Text = "Drawing Quality &0";
            this.quality0MenuItem.Click += new System.EventHandler(this.qualityMenuItem_Click);
            // 
            // quality1MenuItem
            // 
            this.quality1MenuItem.Name = "quality1MenuItem";
            this.quality1MenuItem.Tag = 1;
            this.quality1MenuItem.Text = "Drawing Quality &1";
            this.quality1MenuItem.Click += new System.EventHandler(this.qualityMenuItem_Click);
            // 
            // quality2MenuItem
            // 
            this.quality2MenuItem.Name = "quality2MenuItem";
            this.quality2MenuItem.Tag = 2;
            this.quality2MenuItem.Text = "Drawing Quality &2";
            this.quality2MenuItem.Click += new System.EventHandler(this.qualityMenuItem_Click);
            // 
            // backColorMenuItem
            // 
            this.backColorMenuItem.Name = "backColorMenuItem";
            this.backColorMenuItem.Text = "&Background Colour...";
            this.backColorMenuItem.Click += new System.EventHandler(this.backColorMenuItem_Click);
            // 
            // replayMenu
            // 
            this.replayMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playMenuItem,
            this.pauseMenuItem,
            this.stopMenuItem});
            this.replayMenu.Name = "replayMenu";
            this.replayMenu.Text = "&Replay";
            // 
            // playMenuItem
            // 
            this.playMenuItem.Name = "playMenuItem";
            this.playMenuItem.Text = "&Play";
            this.playMenuItem.Click += new System.EventHandler(this.playMenuItem_Click);
            // 
            // pauseMenuItem
            // 
            this.pauseMenuItem.Name = "pauseMenuItem";
            this.pauseMenuItem.Text = "P&ause";
            this.pauseMenuItem.Click += new System.EventHandler(this.pauseMenuItem_Click);
            // 
            // stopMenuItem
            // 
            this.stopMenuItem.Name = "stopMenuItem";
            this.stopMenuItem.Text = "&Stop";
            this.stopMenuItem.Click += new System.EventHandler(this.stopMenuItem_Click);
            // 
            // designMenu
            // 
            this.designMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.flipHorizMenuItem,
            this.flipVertMenuItem,
            this.rotateRightMenuItem,
            this.rotateLeftMenuItem,
            this.customRotateMenuItem,
            this.resizeMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.removeBlockMenuItem});
            this.designMenu.Name = "designMenu";
            this.designMenu.Text = "&Design";
            // 
            // flipHorizMenuItem
            // 
            this.flipHorizMenuItem.Name = "flipHorizMenuItem";
            this.flipHorizMenuItem.Text = "Flip &Horizontal";
            this.flipHorizMenuItem.Click += new System.EventHandler(this.flipHorizMenuItem_Click);
            // 
            // flipVertMenuItem
            // 
            this.flipVertMenuItem.Name = "flipVertMenuItem";
            this.flipVertMenuItem.Text = "Flip &Vertical";
            this.flipVertMenuItem.Click += new System.EventHandler(this.flipVertMenuItem_Click);
            // 
            // rotateRightMenuItem
            // 
            this.rotateRightMenuItem.Name = "rotateRightMenuItem";
            this.rotateRightMenuItem.Text = "Rotate &Right 90";
            this.rotateRightMenuItem.Click += new System.EventHandler(this.rotateRightMenuItem_Click);
            // 
            // rotateLeftMenuItem
            // 
            this.rotateLeftMenuItem.Name = "rotateLeftMenuItem";
            this.rotateLeftMenuItem.Text = "Rotate &Left 90";
            this.rotateLeftMenuItem.Click += new System.EventHandler(this.rotateLeftMenuItem_Click);
            // 
            // customRotateMenuItem
            // 
            this.customRotateMenuItem.Name = "customRotateMenuItem";
            this.customRotateMenuItem.Text = "&Custom Rotate...";
            this.customRotateMenuItem.Click += new System.EventHandler(this.customRotateMenuItem_Click);
            // 
            // resizeMenuItem
            // 
            this.resizeMenuItem.Name = "resizeMenuItem";
            this.resizeMenuItem.Text = "Re&size...";
            this.resizeMenuItem.Click += new System.EventHandler(this.resizeMenuItem_Click);
            // 
            // removeBlockMenuItem
            // 
            this.removeBlockMenuItem.Name = "removeBlockMenuItem";
            this.removeBlockMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.removeBlockMenuItem.Text = "Remove &Block";
            this.removeBlockMenuItem.Click += new System.EventHandler(this.removeBlockMenuItem_Click);
            // 
            // blockList
            // 
            this.blockList.AutoScroll = true;
            this.blockList.BackColor = System.Drawing.SystemColors.Window;
            this.blockList.Dock = System.Windows.Forms.DockStyle.Left;
            this.blockList.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.blockList.Location = new System.Drawing.Point(0, 24);
            this.blockList.Name = "blockList";
            this.blockList.Size = new System.Drawing.Size(210, 537);
            this.blockList.TabIndex = 1;
            this.blockList.WrapContents = false;
            // 
            // designView
            // 
            this.designView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designView.Location = new System.Drawing.Point(210, 24);
            this.designView.Name = "designView";
            this.designView.Size = new System.Drawing.Size(574, 537);
            this.designView.TabIndex = 2;
            this.designView.DesignClick += new System.EventHandler(this.designView_DesignClick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Embroidery designs|*.dst;*.exp;*.pcs;*.jef;*.sew;*.xxx;*.pes|All files|*.*";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "DST (*.dst)|*.dst|EXP (*.exp)|*.exp|PCS (*.pcs)|*.pcs|JEF (*.jef)|*.jef|SEW (*.sew)|*.sew|XXX (*.xxx)|*.xxx|PES (*.pes)|*.pes";
            // 
            // StitchEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.designView);
            this.Controls.Add(this.blockList);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "StitchEditForm";
            this.Text = "StitchEdit";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMenu;
        private System.Windows.Forms.ToolStripMenuItem zoomInMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomOutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fitScreenMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rulersMenuItem;
        private System.Windows.Forms.ToolStripMenuItem metricMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quality0MenuItem;
        private System.Windows.Forms.ToolStripMenuItem quality1MenuItem;
        private System.Windows.Forms.ToolStripMenuItem quality2MenuItem;
        private System.Windows.Forms.ToolStripMenuItem backColorMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replayMenu;
        private System.Windows.Forms.ToolStripMenuItem playMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem designMenu;
        private System.Windows.Forms.ToolStripMenuItem flipHorizMenuItem;
        private System.Windows.Forms.ToolStripMenuItem flipVertMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rotateRightMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rotateLeftMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customRotateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resizeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeBlockMenuItem;
        private System.Windows.Forms.FlowLayoutPanel blockList;
        private StitchEdit.Controls.DesignView designView;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ColorDialog colorDialog;
    }
}
