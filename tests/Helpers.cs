using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using StitchEdit.Emb;
using Xunit;

// Forms share one display and message queue; tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StitchEdit.Tests
{
    static class Helpers
    {
        public static readonly Color Red = Color.FromArgb(200, 30, 40);
        public static readonly Color Blue = Color.FromArgb(20, 60, 200);

        /// <summary>
        /// Two blocks, a jump, negative coordinates and a move of 1007 units.
        /// </summary>
        public static EmbDesign Sample()
        {
            EmbDesign d = new EmbDesign();
            Block a = new Block(Red);
            a.AddStitch(0, 0, false);
            a.AddStitch(40, 10, false);
            a.AddStitch(-20, -30, false);
            a.AddStitch(987, -25, false);
            a.AddStitch(1000, 30, false);
            Block b = new Block(Blue);
            b.AddStitch(700, 200, true);
            b.AddStitch(650, 180, false);
            b.AddStitch(600, 220, false);
            b.AddStitch(-10, 210, false);
            d.Blocks.Add(a);
            d.Blocks.Add(b);
            return d;
        }

        public static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "stitchedit-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// Each block's stitch positions relative to the design's first stitch.
        /// </summary>
        public static List<List<Point>> Positions(EmbDesign d)
        {
            Stitch first = d.GetStitchAt(0);
            return d.Blocks.Select(b => b.Stitches.Select(s => new Point(s.X - first.X, s.Y - first.Y)).ToList()).ToList();
        }

        /// <summary>
        /// Every expected position comes back in order in its block; stitches between them are allowed.
        /// </summary>
        public static void AssertSameStitches(EmbDesign expected, EmbDesign actual)
        {
            var want = Positions(expected);
            var got = Positions(actual);
            Assert.Equal(want.Count, got.Count);
            for (int b = 0; b < want.Count; b++)
            {
                int j = 0;
                foreach (Point p in got[b])
                    if (j < want[b].Count && p == want[b][j]) j++;
                Assert.True(j == want[b].Count, "block " + b + ": " + string.Join(" ", got[b]));
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static ToolStripMenuItem Menu(Form form, string menu, string item)
        {
            ToolStripMenuItem top = form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text.Replace("&", "") == menu);
            return top.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text.Replace("&", "") == item);
        }

        /// <summary>
        /// Runs act on the first open form of type T once it shows; for modal dialogs that a
        /// click opens.
        /// </summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                T found = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (found == null) return;
                timer.Dispose();
                act(found);
            };
            timer.Start();
        }

        public static void Invoke(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(target, args);
        }

        /// <summary>
        /// The control as painted, for checking what it shows.
        /// </summary>
        public static Bitmap Paint(Control c)
        {
            Bitmap bm = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bm, new Rectangle(0, 0, c.Width, c.Height));
            return bm;
        }

        public static int CountPixels(Bitmap bm, Func<Color, bool> match)
        {
            int n = 0;
            for (int y = 0; y < bm.Height; y++)
                for (int x = 0; x < bm.Width; x++)
                    if (match(bm.GetPixel(x, y))) n++;
            return n;
        }
    }
}
