using System;
using System.Drawing;
using System.Windows.Forms;

namespace StitchEdit.Controls
{
    /// <summary>
    /// Marks whole units with a long tick and their number, and tenths with short ticks, along
    /// its orientation.
    /// </summary>
    public class Ruler : Control
    {
        private Orientation orientation;
        private double dpu;
        private double zoom;
        private int offset;

        public Ruler()
        {
            orientation = Orientation.Horizontal;
            dpu = 100;
            zoom = 1;
            offset = 0;
            this.DoubleBuffered = true;
        }

        public Orientation Orientation
        {
            get { return orientation; }
            set { orientation = value; Invalidate(); }
        }

        /// <summary>
        /// Design units per ruler unit: 100 for cm, 254 for inches.
        /// </summary>
        public double Dpu
        {
            get { return dpu; }
            set { dpu = value; Invalidate(); }
        }

        /// <summary>
        /// Pixels per design unit, as DesignBox draws.
        /// </summary>
        public double Zoom
        {
            get { return zoom; }
            set { zoom = value; Invalidate(); }
        }

        /// <summary>
        /// Pixels every mark is shifted by; zero or negative once the view is scrolled.
        /// </summary>
        public int Offset
        {
            get { return offset; }
            set { offset = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            double pixelsPerUnit = dpu * zoom;
            if (pixelsPerUnit <= 0) return;

            bool horizontal = orientation == Orientation.Horizontal;
            int length = horizontal ? Width : Height;
            int thickness = horizontal ? Height : Width;
            double step = pixelsPerUnit / 10;

            // Starts at the first unit at or before the left or top edge.
            int unit = (int)Math.Floor(-offset / pixelsPerUnit);
            using (Pen pen = new Pen(ForeColor))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                for (int tick = unit * 10; offset + tick * step < length; tick++)
                {
                    int pos = (int)Math.Round(offset + tick * step);
                    int tickLength = (tick % 10 == 0) ? thickness : thickness / 4;
                    if (horizontal)
                        e.Graphics.DrawLine(pen, pos, thickness - tickLength, pos, thickness);
                    else
                        e.Graphics.DrawLine(pen, thickness - tickLength, pos, thickness, pos);

                    if (tick % 10 == 0)
                    {
                        string number = (tick / 10).ToString();
                        if (horizontal)
                            e.Graphics.DrawString(number, Font, brush, pos + 1, 0);
                        else
                            e.Graphics.DrawString(number, Font, brush, 0, pos + 1);
                    }
                }
            }
        }
    }
}
