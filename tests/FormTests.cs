using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using StitchEdit.Controls;
using StitchEdit.Emb;
using StitchEdit.IO;
using Xunit;

namespace StitchEdit.Tests
{
    public class FormTests : IDisposable
    {
        readonly StitchEditForm form = new StitchEditForm();
        readonly DesignView view;
        readonly FlowLayoutPanel list;

        public FormTests()
        {
            form.Show();
            view = Helpers.Find<DesignView>(form, "designView");
            list = Helpers.Find<FlowLayoutPanel>(form, "blockList");
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Opens the sample design from a file, as File > Open does with the chosen name.
        /// </summary>
        EmbDesign Open()
        {
            string file = Helpers.TempFile("open.exp");
            EmbIO.Write(Helpers.Sample(), file);
            form.OpenDesign(file);
            return view.Design;
        }

        void Click(string menu, string item)
        {
            Helpers.Menu(form, menu, item).PerformClick();
        }

        BlockListItem[] Items
        {
            get { return list.Controls.Cast<BlockListItem>().ToArray(); }
        }

        [Fact]
        public void StartShowsMenusAndAnEmptyView()
        {
            Assert.Equal(new[] { "File", "View", "Replay", "Design" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")));
            Assert.Empty(list.Controls);
            Assert.Null(view.Design);
            Assert.True(Helpers.Find<Ruler>(view, "rulerH").Visible);
            // The rulers start in the view's units, inches.
            Assert.Equal(254, Helpers.Find<Ruler>(view, "rulerV").Dpu);
            // Menu items that need a design do nothing.
            Click("Design", "Flip Horizontal");
            Click("Design", "Remove Block");
            Click("Replay", "Play");
            Assert.Null(view.Design);
        }

        [Fact]
        public void OpenShowsTheDesignAndOneItemPerBlock()
        {
            EmbDesign d = Open();

            Assert.True(Helpers.Find<DesignBox>(view, "designBox").Visible);
            Assert.Equal(2, Items.Length);
            Assert.Equal(new[] { 1, 2 }, Items.Select(i => i.Number));
            Assert.Equal(d.Blocks[1].Color, Items[1].Color);
            Assert.Equal(new Size(64, 64), Items[1].Image.Size);
            Assert.Equal(0, Helpers.CountPixels((Bitmap)Items[1].Image, p => p.ToArgb() == Helpers.Red.ToArgb()));
            Assert.True(Helpers.CountPixels((Bitmap)Items[1].Image, p => p.ToArgb() == Helpers.Blue.ToArgb()) > 0);
        }

        [Fact]
        public void SaveAsWritesTheDesignAndItsColours()
        {
            EmbDesign d = Open();
            string file = Helpers.TempFile("saved.dst");

            form.SaveDesign(file);

            Assert.True(File.Exists(Path.ChangeExtension(file, ".rgb")));
            EmbDesign read = EmbIO.Read(file);
            Helpers.AssertSameStitches(d, read);
            Assert.Equal(d.Blocks[0].Color.ToArgb(), read.Blocks[0].Color.ToArgb());
        }

        [Fact]
        public void RefusedFilesAreReportedAndTheDesignStays()
        {
            EmbDesign d = Open();
            string text = null;
            Helpers.WhenShown<Form>(f =>
            {
                text = string.Join("", f.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f)));
                f.Close();
            });

            form.OpenDesign(Helpers.TempFile("notes.txt"));

            Assert.Contains("Unknown file format!", text);
            Assert.Same(d, view.Design);
            Assert.Equal(2, Items.Length);
        }

        [Fact]
        public void ZoomStepsAndFitToScreen()
        {
            EmbDesign d = Open();
            DesignBox box = Helpers.Find<DesignBox>(view, "designBox");
            Panel scroll = Helpers.Find<Panel>(view, "scrollBox");
            // Centred on each axis where the box is smaller than the panel, else at the origin,
            // once Mono's pending messages are handled.
            Action centred = () =>
            {
                Application.DoEvents();
                Assert.Equal(new Point(Math.Max(0, (scroll.Width - box.Width) / 2), Math.Max(0, (scroll.Height - box.Height) / 2)), box.Location);
            };

            Click("View", "Zoom In");
            Assert.Equal(1.2, view.Zoom, 6);
            Assert.Equal((int)(d.Width * 1.2) + 1, box.Width);
            centred();
            // Scrolled as the user would, then zoomed.
            scroll.AutoScrollPosition = new Point(100, 0);
            Helpers.Invoke(view, "viewPort_Scroll", scroll, null);
            Click("View", "Zoom Out");
            Assert.Equal(0.96, view.Zoom, 6);
            Assert.Equal(0.96, Helpers.Find<Ruler>(view, "rulerH").Zoom, 6);
            centred();
            // The panel is back at its origin, and the rulers with it.
            Assert.Equal(0, Helpers.Find<Ruler>(view, "rulerH").Offset);

            Click("View", "Fit to Screen");
            Assert.True(box.Width <= scroll.Width - 9 && box.Height <= scroll.Height - 9);
            centred();
            Click("Design", "Rotate Left 90");
            centred();
        }

        [Fact]
        public void RulersAndUnitsFollowTheMenu()
        {
            Open();
            Panel scroll = Helpers.Find<Panel>(view, "scrollBox");
            Ruler ruler = Helpers.Find<Ruler>(view, "rulerH");

            Click("View", "Metric Units");
            Assert.True(view.IsMetric);
            Assert.Equal(100, ruler.Dpu);
            Click("View", "Rulers");
            Assert.False(view.RulersVisible);
            Assert.False(ruler.Visible);
            Assert.Equal(new Rectangle(0, 0, view.Width, view.Height), scroll.Bounds);
            Click("View", "Rulers");
            Assert.True(ruler.Visible);
            Assert.Equal(new Point(20, 20), scroll.Location);
        }

        [Fact]
        public void RulerMarksFollowZoomUnitsAndScrolling()
        {
            Ruler ruler = new Ruler();
            ruler.Size = new Size(200, 20);
            ruler.BackColor = Color.White;
            ruler.Dpu = 100;
            ruler.Zoom = 0.5;
            // Columns with a tick reaching the top: the unit marks, every 50 px.
            Func<int[]> longTicks = () =>
            {
                Bitmap bm = Helpers.Paint(ruler);
                return Enumerable.Range(0, 200).Where(x => bm.GetPixel(x, 19).ToArgb() != Color.White.ToArgb()
                                                           && bm.GetPixel(x, 10).ToArgb() != Color.White.ToArgb()
                                                           && bm.GetPixel(x, 17).ToArgb() != Color.White.ToArgb()).ToArray();
            };
            Assert.Equal(new[] { 0, 50, 100, 150 }, longTicks().Where(x => x % 50 == 0));
            ruler.Offset = -30;
            Assert.Contains(20, longTicks());
            Assert.Contains(70, longTicks());
            ruler.Offset = 0;
            ruler.Dpu = 254;
            Assert.Contains(127, longTicks());
        }

        [Fact]
        public void DrawQualityWidensTheStitches()
        {
            Open();
            DesignBox box = Helpers.Find<DesignBox>(view, "designBox");
            Click("View", "Drawing Quality 0");
            int thin = Helpers.CountPixels(Helpers.Paint(box), p => p.ToArgb() != Color.White.ToArgb());
            Click("View", "Drawing Quality 2");
            Assert.Equal(2, view.DrawQuality);
            Assert.True(Helpers.Menu(form, "View", "Drawing Quality 2").Checked);
            Assert.False(Helpers.Menu(form, "View", "Drawing Quality 0").Checked);
            Assert.True(Helpers.CountPixels(Helpers.Paint(box), p => p.ToArgb() != Color.White.ToArgb()) > thin * 2);
        }

        [Fact]
        public void BackgroundColourFillsTheDesignBox()
        {
            Open();
            view.DesignBackColor = Color.Yellow;
            Bitmap bm = Helpers.Paint(Helpers.Find<DesignBox>(view, "designBox"));
            Assert.Equal(Color.Yellow.ToArgb(), bm.GetPixel(bm.Width - 1, 0).ToArgb());
        }

        [Fact]
        public void ReplayDrawsFromTheFirstStitchAndStopShowsAll()
        {
            Open();
            DesignBox box = Helpers.Find<DesignBox>(view, "designBox");
            Func<int> drawn = () => Helpers.CountPixels(Helpers.Paint(box), p => p.ToArgb() != Color.White.ToArgb());
            int all = drawn();

            Click("Replay", "Play");
            Click("Replay", "Pause");
            Assert.Equal(0, drawn());
            Click("Replay", "Stop");
            Assert.Equal(all, drawn());

            // Taking the design away during replay ends it at the next tick.
            Click("Replay", "Play");
            view.Design = null;
            Helpers.Invoke(box, "redrawTimer_Tick", box, EventArgs.Empty);
        }

        [Fact]
        public void SelectingABlockHighlightsItAndAClickOnTheDesignClears()
        {
            Open();
            Helpers.Invoke(Items[1], "OnClick", EventArgs.Empty);

            Assert.Equal(1, view.SelectedBlock);
            Assert.True(Items[1].IsSelected);
            Assert.False(Items[0].IsSelected);
            Assert.True(Helpers.CountPixels(Helpers.Paint(Helpers.Find<DesignBox>(view, "designBox")), p => p.ToArgb() == Color.Magenta.ToArgb()) > 0);

            Helpers.Invoke(Helpers.Find<DesignBox>(view, "designBox"), "OnClick", EventArgs.Empty);
            Assert.Equal(-1, view.SelectedBlock);
            Assert.False(Items[1].IsSelected);
        }

        [Fact]
        public void BlockColourChangesTheBlockSwatchAndThumbnail()
        {
            EmbDesign d = Open();
            form.SetBlockColor(0, Color.Lime);

            Assert.Equal(Color.Lime, d.Blocks[0].Color);
            Assert.Equal(Color.Lime, Items[0].Color);
            Assert.True(Helpers.CountPixels((Bitmap)Items[0].Image, p => p.ToArgb() == Color.Lime.ToArgb()) > 0);
        }

        [Fact]
        public void RemoveBlockDropsTheSelectedBlock()
        {
            EmbDesign d = Open();
            Helpers.Invoke(Items[0], "OnClick", EventArgs.Empty);
            Click("Design", "Remove Block");

            Assert.Single(d.Blocks);
            Assert.Equal(Helpers.Blue, d.Blocks[0].Color);
            Assert.Single(Items);
            Assert.Equal(-1, view.SelectedBlock);
            Assert.Equal(0, d.MinX);
        }

        [Fact]
        public void FlipsMirrorTheDesign()
        {
            EmbDesign d = Open();
            Click("Design", "Flip Horizontal");
            Assert.Equal(new Point(1000, 30), new Point(d.GetStitchAt(0).X, d.GetStitchAt(0).Y));
            Click("Design", "Flip Vertical");
            Assert.Equal(new Point(1000, 220), new Point(d.GetStitchAt(0).X, d.GetStitchAt(0).Y));
        }

        [Fact]
        public void RotationsTurnTheDesign()
        {
            EmbDesign d = Open();
            int width = d.Width;
            Click("Design", "Rotate Right 90");
            Assert.Equal(width, d.Height);
            Assert.Equal(new Point(220, 20), new Point(d.GetStitchAt(0).X, d.GetStitchAt(0).Y));
            Click("Design", "Rotate Left 90");
            Assert.Equal(new Point(20, 30), new Point(d.GetStitchAt(0).X, d.GetStitchAt(0).Y));
        }

        [Fact]
        public void CustomRotateTurnsByTheAngleGiven()
        {
            EmbDesign d = Open();
            Helpers.WhenShown<CustomRotateForm>(f =>
            {
                Helpers.Find<TextBox>(f, "txtAngle").Text = "90";
                Helpers.Find<RadioButton>(f, "rdoLeft").Checked = true;
                Helpers.Find<Button>(f, "btnOK").PerformClick();
            });
            Click("Design", "Custom Rotate...");

            // Left by 90 is the same as Rotate Left 90.
            Assert.Equal(new Point(30, 1000), new Point(d.GetStitchAt(0).X, d.GetStitchAt(0).Y));
        }

        [Fact]
        public void ResizeScalesFromTheSizesInTheViewsUnits()
        {
            EmbDesign d = Open();
            Click("View", "Metric Units");
            string startWidth = null;
            Helpers.WhenShown<ResizeForm>(f =>
            {
                TextBox w = Helpers.Find<TextBox>(f, "txtWidth");
                startWidth = w.Text;
                w.Text = "x";
                Assert.Equal(startWidth, w.Text);
                w.Text = "5.1";
                Helpers.Find<Button>(f, "btnOK").PerformClick();
            });
            Click("Design", "Resize...");

            Assert.Equal(10.2.ToString(), startWidth);
            Assert.Equal(510, d.Width);
            Assert.Equal(125, d.Height);
        }
    }
}
