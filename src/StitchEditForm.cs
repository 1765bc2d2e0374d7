/*
 * Connects the menus, the block list panel and the design view around one design, which only
 * designView holds. Opening replaces that design; every later edit runs through EditDesign, which
 * changes the design in place and then calls DesignChanged so the view is told and the list is
 * rebuilt. The list has one item per block, numbered from 1, so handlers subtract one to get the
 * block index. The selection lives in designView.SelectedBlock and is copied into each item's
 * IsSelected. Read and write errors are shown in a message box instead of being thrown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using StitchEdit.Controls;
using StitchEdit.Emb;
using StitchEdit.IO;

namespace StitchEdit
{
    public partial class StitchEditForm : Form
    {
        public StitchEditForm()
        {
            // Creates designView and every menu item, so it must run before any of them is read.
            InitializeComponent();
            // The view's rulers start at the designer's scale until the units are set once.
            designView.IsMetric = metricMenuItem.Checked;
        }

        /// <summary>
        /// Shows the design read from fileName; a file the readers refuse is reported and the
        /// design shown so far stays.
        /// </summary>
        public void OpenDesign(string fileName)
        {
            EmbDesign design;
            try
            {
                design = EmbIO.Read(fileName);
            }
            catch (Exception ex)
            {
                ShowError(ex);
                return;
            }
            // The selection is reset before the new design is assigned, so an index from the old
            // design is not carried over to the new one's blocks.
            designView.SelectedBlock = -1;
            designView.Design = design;
            // The selection is now -1, so no item in the rebuilt list starts highlighted.
            UpdateBlockList();
        }

        public void SaveDesign(string fileName)
        {
            try
            {
                // If the write fails, the error is shown and the design in the view is left as it
                // was.
                EmbIO.Write(designView.Design, fileName);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Sets the colour of block index; the view and its list item follow.
        /// </summary>
        public void SetBlockColor(int index, Color color)
        {
            // Callers pass a list item's Number minus one.
            designView.Design.Blocks[index].Color = color;
            DesignChanged();
        }

        private void ShowError(Exception ex)
        {
            // Passing the form as owner keeps the box over it, with the form's caption as its
            // title.
            MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Tells the view and rebuilds the block list after any change to the design.
        /// </summary>
        private void DesignChanged()
        {
            designView.DesignChanged();
            UpdateBlockList();
        }

        private void UpdateBlockList()
        {
            EmbDesign design = designView.Design;
            // Layout is suspended so the panel is laid out once, not after every removal and add.
            blockList.SuspendLayout();
            // Disposing a control takes it out of its parent's Controls, so the count drops each
            // time and the loop ends.
            while (blockList.Controls.Count > 0)
                blockList.Controls[0].Dispose();

            for (int i = 0; i < design.Blocks.Count; i++)
            {
                BlockListItem item = new BlockListItem();
                // One-based for display; for example, the third block gets Number 3 and index 2.
                item.Number = i + 1;
                item.Color = design.Blocks[i].Color;
                // A 64 x 64 thumbnail of block i alone.
                item.Image = EmbGraphics.ToImage(design, 64, 64, i);
                item.IsSelected = (i == designView.SelectedBlock);
                // New items get fresh handlers; the old items were disposed above, along with
                // theirs.
                item.Selected += new EventHandler(blockItem_Selected);
                item.ColorSelected += new EventHandler(blockItem_ColorSelected);
                blockList.Controls.Add(item);
            }
            blockList.ResumeLayout();
        }

        private void SelectBlock(int index)
        {
            designView.SelectedBlock = index;
            // Every control in the panel is a BlockListItem added by UpdateBlockList. An index of
            // -1 matches no item, because Number - 1 is at least 0.
            foreach (BlockListItem item in blockList.Controls)
                item.IsSelected = (item.Number - 1 == index);
        }

        /// <summary>
        /// Runs edit on the open design and shows the result; does nothing with no design open.
        /// </summary>
        private void EditDesign(Action<EmbDesign> edit)
        {
            if (designView.Design == null) return;
            // The edit changes the design in place; nothing updates until DesignChanged runs after
            // it.
            edit(designView.Design);
            DesignChanged();
        }

        private void blockItem_Selected(object sender, EventArgs e)
        {
            SelectBlock(((BlockListItem)sender).Number - 1);
        }

        private void blockItem_ColorSelected(object sender, EventArgs e)
        {
            BlockListItem item = (BlockListItem)sender;
            colorDialog.Color = item.Color;
            // On Cancel the block keeps its colour.
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
                SetBlockColor(item.Number - 1, colorDialog.Color);
        }

        private void designView_DesignClick(object sender, EventArgs e)
        {
            // A click on the view clears the selection in both the view and the list.
            SelectBlock(-1);
        }

        private void openMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                OpenDesign(openFileDialog.FileName);
        }

        private void saveAsMenuItem_Click(object sender, EventArgs e)
        {
            if (designView.Design == null) return;
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                SaveDesign(saveFileDialog.FileName);
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void zoomInMenuItem_Click(object sender, EventArgs e)
        {
            designView.ZoomIn();
        }

        private void zoomOutMenuItem_Click(object sender, EventArgs e)
        {
            designView.ZoomOut();
        }

        private void fitScreenMenuItem_Click(object sender, EventArgs e)
        {
            designView.FitScreen();
        }

        private void rulersMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick flips Checked before Click is raised, so this reads the new state.
            designView.RulersVisible = rulersMenuItem.Checked;
        }

        private void metricMenuItem_Click(object sender, EventArgs e)
        {
            designView.IsMetric = metricMenuItem.Checked;
        }

        /// <summary>
        /// Each quality item holds its level in Tag; only the chosen one is checked.
        /// </summary>
        private void qualityMenuItem_Click(object sender, EventArgs e)
        {
            // The designer stores each Tag as a boxed int, so the unboxing cast works; Drawing
            // Quality 2 gives 2.
            designView.DrawQuality = (int)((ToolStripMenuItem)sender).Tag;
            // These items lack CheckOnClick, so the checks are set here by hand.
            quality0MenuItem.Checked = (sender == quality0MenuItem);
            quality1MenuItem.Checked = (sender == quality1MenuItem);
            quality2MenuItem.Checked = (sender == quality2MenuItem);
        }

        private void backColorMenuItem_Click(object sender, EventArgs e)
        {
            colorDialog.Color = designView.DesignBackColor;
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
                designView.DesignBackColor = colorDialog.Color;
        }

        private void playMenuItem_Click(object sender, EventArgs e)
        {
            designView.Play();
        }

        private void pauseMenuItem_Click(object sender, EventArgs e)
        {
            designView.Pause();
        }

        private void stopMenuItem_Click(object sender, EventArgs e)
        {
            designView.Stop();
        }

        private void flipHorizMenuItem_Click(object sender, EventArgs e)
        {
            // The method group converts to Action<EmbDesign>.
            EditDesign(EmbUtil.FlipHoriz);
        }

        private void flipVertMenuItem_Click(object sender, EventArgs e)
        {
            EditDesign(EmbUtil.FlipVert);
        }

        private void rotateRightMenuItem_Click(object sender, EventArgs e)
        {
            EditDesign(EmbUtil.RotateRight90);
        }

        private void rotateLeftMenuItem_Click(object sender, EventArgs e)
        {
            EditDesign(EmbUtil.RotateLeft90);
        }

        private void customRotateMenuItem_Click(object sender, EventArgs e)
        {
            if (designView.Design == null) return;
            CustomRotateForm form = new CustomRotateForm();
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // Right is a positive angle, left a negative one.
                double angle = EmbUtil.DegreeToRadian(form.Angle);
                // For example, 90 degrees to the left becomes -π/2 radians.
                if (!form.RightChecked)
                    angle = -angle;
                EditDesign(d => EmbUtil.Rotate(d, angle));
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            form.Dispose();
        }

        private void resizeMenuItem_Click(object sender, EventArgs e)
        {
            EmbDesign design = designView.Design;
            if (design == null) return;
            ResizeForm form = new ResizeForm();
            form.IsMetric = designView.IsMetric;
            // StartWidth first: setting StartHeight afterwards puts both boxes to the start sizes.
            if (designView.IsMetric)
            {
                form.StartWidth = EmbUtil.ToCentimeters(design.Width);
                form.StartHeight = EmbUtil.ToCentimeters(design.Height);
            }
            else
            {
                form.StartWidth = EmbUtil.ToInches(design.Width);
                form.StartHeight = EmbUtil.ToInches(design.Height);
            }
            if (form.ShowDialog(this) == DialogResult.OK)
                EditDesign(d => EmbUtil.Scale(d, form.ScaleX, form.ScaleY));
            form.Dispose();
        }

        private void removeBlockMenuItem_Click(object sender, EventArgs e)
        {
            // The index is read before the selection is cleared below; the lambda captures this
            // copy.
            int index = designView.SelectedBlock;
            if (designView.Design == null || index < 0) return;
            // The selection is cleared before the block is removed, so the view is not left
            // pointing at a removed or shifted block.
            designView.SelectedBlock = -1;
            EditDesign(d => EmbUtil.RemoveBlock(d, index));
        }
    }
}
