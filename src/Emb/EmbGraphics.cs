/*
 * Renders an EmbDesign to a bitmap by fitting it into the image, centring it and drawing each
 * stitch as a line from the stitch before it. The ToImage variants that take a block index or make
 * black-and-white output recolor the blocks of the design returned by Copy, where Transparent
 * hides a block and Black shows it, and then go through the plain ToImage. The DrawDesign
 * overloads fill in defaults one at a time (all stitches, quality 0, selected block -1) and end in
 * a loop over DrawStitch, which leaves offsets to the transform already set on the Graphics.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace StitchEdit.Emb
{
    public static class EmbGraphics
    {
        public static Bitmap ToImage(EmbDesign d, int imgWidth, int imgHeight)
        {
            int designWidth = d.Width;
            int designHeight = d.Height;

            // Scale fits the width first and shrinks further only if the height would then
            // overflow; e.g. a 200x100 design in a 100x100 image gets 0.5, giving offsets 0 and
            // 25.
            double scale = 1.0;
            if (designWidth != imgWidth)
                scale = (double)imgWidth / designWidth;

            if (designHeight * scale > imgHeight)
                scale = (double)imgHeight / designHeight;

            // Design Offset (used to putting design in middle)
            int offsetX = imgWidth / 2 - (int)(scale * designWidth / 2);
            int offsetY = imgHeight / 2 - (int)(scale * designHeight / 2);

            Bitmap img = new Bitmap(imgWidth, imgHeight);
            Graphics g = Graphics.FromImage(img);

            // Clear drawing canvas to white
            g.Clear(Color.White);

            // DrawDesign multiplies coordinates by scale but never shifts them, so this transform
            // also moves the design's smallest X and Y to the image's offset.
            g.TranslateTransform(offsetX - (float)(scale * d.MinX), offsetY - (float)(scale * d.MinY));

            DrawDesign(d, scale, g);
            g.Dispose();

            return img;
        }

        public static Bitmap ToImage(EmbDesign d, int width, int height, int blockIndex)
        {
            EmbDesign newDesign = d.Copy();
            for (int i = 0; i < newDesign.Blocks.Count; i++)
            {
                if (i != blockIndex)
                    newDesign.Blocks.ElementAt(i).Color = Color.Transparent;
            }

            return ToImage(newDesign, width, height);
        }

        public static Bitmap ToImageBW(EmbDesign d, int width, int height)
        {
            EmbDesign newDesign = d.Copy();
            for (int i = 0; i < newDesign.Blocks.Count; i++)
            {
                newDesign.Blocks.ElementAt(i).Color = Color.Black;
            }

            return ToImage(newDesign, width, height);
        }

        public static Bitmap ToImageBW(EmbDesign d, int width, int height, int blockIndex)
        {
            EmbDesign newDesign = d.Copy();
            for (int i = 0; i < newDesign.Blocks.Count; i++)
            {
                if (i == blockIndex)
                    newDesign.Blocks.ElementAt(i).Color = Color.Black;
                else
                    newDesign.Blocks.ElementAt(i).Color = Color.Transparent;
            }

            return ToImage(newDesign, width, height);
        }

        public static void DrawDesign(EmbDesign design, double scale, Graphics g)
        {
            DrawDesign(design, scale, design.StitchCount, g);
        }

        public static void DrawDesign(EmbDesign design, double scale, int stitchesToDraw, Graphics g)
        {
            DrawDesign(design, scale, stitchesToDraw, 0, g);
        }

        public static void DrawDesign(EmbDesign design, double scale, int stitchesToDraw, int drawQuality, Graphics g)
        {
            DrawDesign(design, scale, stitchesToDraw, -1, drawQuality, g);
        }

        public static void DrawDesign(EmbDesign design, double scale, int stitchesToDraw, int selectedBlock, int drawQuality, Graphics g)
        {
            // Stitch i is drawn from stitch i-1, so the loop starts at 1 and a stitchesToDraw of 0
            // or 1 draws nothing.
            for (int i = 1; i < stitchesToDraw; i++)
            {
                DrawStitch(design, scale, i, selectedBlock, drawQuality, g);
            }
        }

        public static void DrawStitch(EmbDesign design, double scale, int index, int selectedBlock, int drawQuality, Graphics g)
        {
            Pen p;
            float[] dashValues = { 8, 8 };

            if (drawQuality == 1)
            {
                // The smoothing mode stays set on g for later stitches; quality 0 never resets it.
                g.SmoothingMode = SmoothingMode.AntiAlias;
                p = new Pen(design.GetColorAt(index), -1);
            }
            else if (drawQuality == 2)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Line width grows with the scale and is rounded to an int, e.g. scale 0.5 gives
                // Math.Round(1.5) = 2.
                int s = (int)Math.Round( (3 * scale) );
                p = new Pen(design.GetColorAt(index), s);
            }
            else
            {
                p = new Pen(design.GetColorAt(index), -1);
            }

            // Stitches whose block index equals selectedBlock are drawn in magenta instead of
            // their own color.
            if (design.GetBlockIndexAt(index) == selectedBlock)
                p.Color = Color.Magenta;

            Stitch pre = design.GetStitchAt(index - 1);
            Stitch cur = design.GetStitchAt(index);

            // Jump stitches are dashed, 8 units on and 8 off.
            if (cur.Jump)
                p.DashPattern = dashValues;
            else
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

            g.DrawLine(p, (int)(pre.X * scale), (int)(pre.Y * scale), (int)(cur.X * scale), (int)(cur.Y * scale));
            p.Dispose();
        }
    }
}
