/*
 * Draws an EmbDesign scaled by zoom and can replay it stitch by stitch. The control resizes itself
 * to the zoomed design size. The shared count stitchesToDraw ties the parts together: OnPaint
 * draws stitches up to that count, Play resets it to 1 and starts the timer, each tick draws one
 * more stitch, and Stop or DesignChanged sets it back to the full stitch count.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using StitchEdit.Emb;


namespace StitchEdit.Controls
{
    public class DesignBox : System.Windows.Forms.UserControl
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

		/// <summary>
		/// Ticks every 10 ms during a replay, and each tick adds one stitch.
		/// </summary>
		private System.Windows.Forms.Timer redrawTimer;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.redrawTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// redrawTimer
			// 
			this.redrawTimer.Interval = 10;
			this.redrawTimer.Tick += new System.EventHandler(this.redrawTimer_Tick);
			// 
			// DesignBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.DoubleBuffered = true;
			this.Name = "DesignBox";
			this.ResumeLayout(false);

        }


		#endregion

		private EmbDesign design;

		private int selectedBlock;
		private double zoom;
		/// <summary>
		/// Number of stitches drawn so far. It equals design.StitchCount when the whole design is
		/// shown.
		/// </summary>
		private int stitchesToDraw;
		private int drawQuality;


		public DesignBox()
		{
			InitializeComponent();
			design = null;
			selectedBlock = -1;
			zoom = 1.0;
			stitchesToDraw = 1;
			drawQuality = 0;
		}

		#region Properties and Public Methods

		public EmbDesign Design
		{
			get
			{
				return design;
			}
			set
			{
				design = value;
				DesignChanged();
			}
		}

		public int SelectedBlock
		{
			get
			{
				return selectedBlock;
			}
			set
			{
				selectedBlock = value;
				Invalidate();
			}
		}

		public double Zoom
		{
			get
			{
				return zoom;
			}
			set
			{
				zoom = value;
				if (design != null)
				{
					// Truncates the scaled size and adds one pixel. For example, a width of 200 at
					// zoom 1.5 gives (int)300.0 + 1 = 301.
					Width = (int)(design.Width * zoom) + 1;
					Height = (int)(design.Height * zoom) + 1;
				}
				Invalidate();
			}
		}

		public int DrawQuality
		{
			get
			{
				return drawQuality;
			}
			set
			{
				drawQuality = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Call this after changing the design in place. It shows all stitches again, so a running
		/// replay stops on its next tick.
		/// </summary>
		public void DesignChanged()
		{
			if (design != null)
			{
				Width = (int)(design.Width * zoom) + 1;
				Height = (int)(design.Height * zoom) + 1;
				stitchesToDraw = design.StitchCount;
			}
			Invalidate();
		}

		public void Play()
		{
			if (design == null) { return; }
			stitchesToDraw = 1;
			Invalidate();
			redrawTimer.Start();
		}

		/// <summary>
		/// Toggles the timer. After a replay has finished, or after Stop, it starts the timer
		/// again, but the first tick stops it at once because stitchesToDraw already reaches the
		/// stitch count.
		/// </summary>
		public void Pause()
		{
			if (design == null){ return; }
			if (redrawTimer.Enabled)
			{
				redrawTimer.Stop();
			}
			else
			{
				redrawTimer.Start();
			}
		}

		public void Stop()
		{
			if (design == null) { return; }
			redrawTimer.Stop();
			stitchesToDraw = design.StitchCount;
			Invalidate();
		}

		#endregion

		#region Drawing Methods and Event Handlers

		private void redrawTimer_Tick(object sender, System.EventArgs e)
		{
			// A design taken away during replay ends the replay.
			if (design == null || stitchesToDraw >= design.StitchCount)
			{
				redrawTimer.Stop();
				return;
			}

			// Draws only the newest stitch straight onto the screen instead of repainting. Any
			// later full repaint redraws everything up to stitchesToDraw.
			Graphics g = CreateGraphics();
			EmbGraphics.DrawStitch(design, zoom, stitchesToDraw, selectedBlock, drawQuality, g);
			g.Dispose();

			stitchesToDraw++;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (design == null) { return; }
			EmbGraphics.DrawDesign(design, zoom, stitchesToDraw, selectedBlock,drawQuality, e.Graphics);
		}

		#endregion
	}
}
