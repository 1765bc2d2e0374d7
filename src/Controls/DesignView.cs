/*
 * A user control that shows one design in a scrollable panel, framed by a horizontal and a
 * vertical ruler and a units label. Zoom is held here and pushed to both rulers and the design
 * box, while selection, quality and back colour are forwarded to the box. The panel's scroll and
 * resize handlers copy its scroll position into the ruler offsets so the rulers track the view.
 * Setting the design or zoom, or calling DesignChanged, ends in CentreBox, which re-centres the
 * box and resyncs the rulers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using StitchEdit.Emb;

namespace StitchEdit.Controls
{
    public partial class DesignView : UserControl
    {
        /// <summary>
        /// Starts at -1, the same value the designer gives designBox.SelectedBlock.
        /// </summary>
        private int selectedBlock;
        private double zoom;
        private bool isMetric;
        private bool rulersVisible;

        /// <summary>
        /// These bounds are checked only by ZoomIn and ZoomOut; the Zoom setter and FitScreen apply
        /// any value.
        /// </summary>
        private const double zoomMax = 10;
        private const double zoomMin = 0.2;

        public DesignView()
        {
            InitializeComponent();
            
            // The fields are set directly, not through the setters, so the rulers and units label
            // keep their designer values until a setter runs.
            this.selectedBlock = -1;
            this.zoom = 1;
            this.isMetric = false;
            this.rulersVisible = true;
        }

        private void viewPort_Scroll(object sender, ScrollEventArgs e)
        {
            // AutoScrollPosition is negative once the panel is scrolled, so the ruler offset goes
            // negative as the view moves right or down. Update paints any already invalid part of
            // the ruler at once instead of waiting for the message queue.
            rulerH.Offset = scrollBox.AutoScrollPosition.X;
            rulerH.Update();

            rulerV.Offset = scrollBox.AutoScrollPosition.Y;
            rulerV.Update();
        }

        private void viewPort_Resize(object sender, EventArgs e)
        {
            // Only the offsets are synced here; the rulers repaint through the normal paint cycle.
            rulerH.Offset = scrollBox.AutoScrollPosition.X;
            rulerV.Offset = scrollBox.AutoScrollPosition.Y;
        }

        public bool RulersVisible
        {
            get
            {
                return rulersVisible;
            }
            set
            {
                rulersVisible = value;

                if (rulersVisible)
                {
                    rulerH.Visible = true;
                    rulerV.Visible = true;
                    lblUnits.Visible = true;
                    // The 20 pixel inset matches the ruler strip thickness set in the designer.
                    // The size comes from the control's current size; later resizes are left to
                    // the panel's anchors.
                    scrollBox.Location = new Point(20, 20);
                    scrollBox.Size = new Size(this.Width - 20, this.Height - 20);
                }
                else
                {
                    rulerH.Visible = false;
                    rulerV.Visible = false;
                    lblUnits.Visible = false;
                    scrollBox.Location = new Point(0, 0);
                    scrollBox.Size = new Size(this.Width, this.Height);
                }
            }
        }

        public void DesignChanged()
        {
            // The box handles the change first, so CentreBox works with the box's updated size.
            designBox.DesignChanged();
            CentreBox();
        }

        public void Play()
        {
            designBox.Play();
        }

        public void Pause()
        {
            designBox.Pause();
        }

        public void Stop()
        {
            designBox.Stop();
        }

        /// <summary>
        /// The zoom is multiplied by 1.2 only if the result stays below 10; otherwise it is left as
        /// is, not clamped. From 8.4 the next step would be 10.08, so the zoom stays at 8.4.
        /// </summary>
        public void ZoomIn()
        {
            if (this.Zoom * 1.2 < zoomMax)
            {
                this.Zoom = this.Zoom * 1.2;
            }
        }

        /// <summary>
        /// The zoom is multiplied by 0.8 only if the result stays above 0.2. From 0.24 the next
        /// step would be 0.192, so the zoom stays at 0.24.
        /// </summary>
        public void ZoomOut()
        {
            if (this.Zoom * 0.8 > zoomMin)
            {
                this.Zoom = this.Zoom * 0.8;
            }
        }

        /// <summary>
        /// Fits by width first, then by height if the scaled height is still too tall, leaving a 10
        /// pixel margin. With a 500 x 250 design in a 279 x 279 panel, z = 269 / 500 = 0.538, and
        /// 250 x 0.538 = 134.5 fits within 269, so 0.538 is used.
        /// </summary>
        public void FitScreen()
        {
            if (designBox.Design == null) return;

            int imageWidth = designBox.Design.Width;
            int imageHeight = designBox.Design.Height;

            int panelWidth = scrollBox.Width - 10;
            int panelHeight = scrollBox.Height - 10;

            double z = 1;

            if (imageWidth != panelWidth)
            {
                z = (double)panelWidth / (double)imageWidth;
            }

            if (imageHeight * z > panelHeight)
            {
                z = (double)panelHeight / (double)imageHeight;
            }

            this.Zoom = z;
        }

        public EmbDesign Design
        {
            get
            {
                return designBox.Design;
            }
            set
            {
                // A null design hides the box, so the panel shows only its own background.
                if (value == null) designBox.Visible = false;
                else designBox.Visible = true;
                designBox.Design = value;
                CentreBox();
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
                designBox.SelectedBlock = selectedBlock;
            }
        }

        /// <summary>
        /// The value is stored and passed on without any range check.
        /// </summary>
        public double Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                zoom = value;
                rulerH.Zoom = zoom;
                rulerV.Zoom = zoom;
                designBox.Zoom = zoom;
                CentreBox();
            }
        }

        public Color DesignBackColor
        {
            get
            {
                return designBox.BackColor;
            }
            set
            {
                designBox.BackColor = value;
            }
        }

        /// <summary>
        /// Dpu is 100 for centimetres and 254 for inches, matching EmbUtil's conversions, where 100
        /// units make a centimetre and 254 units an inch.
        /// </summary>
        public bool IsMetric
        {
            get
            {
                return isMetric;
            }
            set
            {
                isMetric = value;
                if (isMetric)
                {
                    lblUnits.Text = "cm";
                    rulerH.Dpu = 100;
                    rulerV.Dpu = 100;
                }
                else
                {
                    lblUnits.Text = "in";
                    rulerH.Dpu = 254;
                    rulerV.Dpu = 254;
                }
            }
        }

        public int DrawQuality
        {
            get
            {
                return designBox.DrawQuality;
            }
            set
            {
                designBox.DrawQuality = value;
            }
        }

        /// <summary>
        /// Centres the box on each axis where it is smaller than the panel and pins it to 0 on any
        /// axis where it is not. A 150 pixel wide box in a 279 pixel panel gets x = 129 / 2 = 64.
        /// The location is relative to the panel's scrolled client area, which is why CentreBox
        /// scrolls home before calling this.
        /// </summary>
        private void designBox_SizeChanged(object sender, EventArgs e)
        {
            int x = 0;
            int y = 0;
            if (designBox.Width < scrollBox.Width)
            {
                x = (scrollBox.Width - designBox.Width) / 2;
            }
            if (designBox.Height < scrollBox.Height)
            {
                y = (scrollBox.Height - designBox.Height) / 2;
            }
            designBox.Location = new Point(x, y);
            // Repaints the panel background uncovered by the moved box.
            scrollBox.Invalidate();
        }

        /// <summary>
        /// Mono puts the box back where designBox_SizeChanged placed it after the Width change,
        /// once its pending messages are handled, so they are handled here and the box placed again.
        /// The panel is scrolled home first, as the handler places the box relative to it.
        /// </summary>
        private void CentreBox()
        {
            scrollBox.AutoScrollPosition = Point.Empty;
            Application.DoEvents();
            designBox_SizeChanged(designBox, EventArgs.Empty);
            // Runs last so the rulers pick up the scroll position reset above.
            viewPort_Resize(scrollBox, EventArgs.Empty);
        }

        /// <summary>
        /// Raised with this control as sender whenever the inner design box is clicked.
        /// </summary>
        public event EventHandler DesignClick;

        private void designBox_Click(object sender, EventArgs e)
        {
            if (DesignClick != null)
                DesignClick(this, EventArgs.Empty);
        }

    }
}
