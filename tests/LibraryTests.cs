using System;
using System.Drawing;
using System.Linq;
using StitchEdit.ArchiveLib;
using StitchEdit.Emb;
using StitchEdit.IO;
using Xunit;

namespace StitchEdit.Tests
{
    public class LibraryTests
    {
        static EmbDesign Line(params int[] xs)
        {
            EmbDesign d = new EmbDesign();
            Block b = new Block();
            foreach (int x in xs)
                b.AddStitch(x, 0, false);
            d.Blocks.Add(b);
            return d;
        }

        static string Xs(EmbDesign d)
        {
            return string.Join(" ", d.Blocks.SelectMany(b => b.Stitches).Select(s => s.X + (s.Jump ? "j" : "")));
        }

        [Fact]
        public void StitchEditsFollowTheirRules()
        {
            // Each stitch closer than the limit to the last kept one goes.
            EmbDesign d = Line(10, 13, 16, 30);
            EmbUtil.RemoveStitches(d, 5);
            Assert.Equal("0 6 20", Xs(d));

            // The parts of a split move are never longer than the limit.
            d = Line(0, 1007);
            EmbUtil.SplitStitches(d, 127);
            Assert.Equal("0 125 251 377 503 629 755 881 1007", Xs(d));

            d = Line(0, 5, 50, 55);
            EmbUtil.SetAsJumps(10, d);
            Assert.Equal("0 5 50j 55", Xs(d));

            // A run of jumps grows by one; a lone jump gets a second at the midpoint.
            EmbUtil.ConvertToSingleJumps(d);
            Assert.Equal("0 5 50j 55j", Xs(d));
            d = Line(0, 10, 20);
            d.Blocks[0].Stitches[1].Jump = true;
            EmbUtil.ConvertToDoubleJumps(d);
            Assert.Equal("0 10j 15j 20", Xs(d));

            d = Line(-5, 10);
            d.Blocks[0].Stitches[0].Y = -3;
            EmbUtil.FixStitchCoords(d);
            Assert.Equal(new[] { 0, 15, 0, 3 }, new[] { d.GetStitchAt(0).X, d.GetStitchAt(1).X, d.GetStitchAt(0).Y, d.GetStitchAt(1).Y });
        }

        [Fact]
        public void RemoveExtraJumpsKeepsTheLastOfEachRun()
        {
            EmbDesign d = Line(0, 10, 20, 30, 40, 50, 60);
            foreach (int i in new[] { 2, 3, 4 })
                d.Blocks[0].Stitches[i].Jump = true;
            // A run across two blocks counts as one run; a lone jump stays.
            Block second = new Block();
            second.AddStitch(70, 0, true);
            second.AddStitch(80, 0, true);
            second.AddStitch(90, 0, false);
            second.AddStitch(95, 0, true);
            second.AddStitch(100, 0, false);
            d.Blocks.Add(second);
            d.Blocks[0].Stitches[6].Jump = true;

            EmbUtil.RemoveExtraJumps(d);

            Assert.Equal("0 10 40j 50 80j 90 95j 100", Xs(d));
        }

        [Fact]
        public void GraphicsDrawBlocksInTheirColours()
        {
            EmbDesign d = Helpers.Sample();
            Bitmap all = EmbGraphics.ToImage(d, 64, 64);
            Bitmap second = EmbGraphics.ToImage(d, 64, 64, 1);
            Bitmap bw = EmbGraphics.ToImageBW(d, 64, 64, 0);
            Func<Color, Func<Color, bool>> isColour = c => p => p.ToArgb() == c.ToArgb();

            Assert.True(Helpers.CountPixels(all, isColour(Helpers.Red)) > 0);
            Assert.True(Helpers.CountPixels(all, isColour(Helpers.Blue)) > 0);
            Assert.Equal(0, Helpers.CountPixels(second, isColour(Helpers.Red)));
            Assert.True(Helpers.CountPixels(second, isColour(Helpers.Blue)) > 0);
            Assert.Equal(0, Helpers.CountPixels(bw, p => p.ToArgb() != Color.White.ToArgb() && p.ToArgb() != Color.Black.ToArgb()));

            // The selected block is drawn magenta over a white image.
            using (Bitmap bm = new Bitmap(200, 40))
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.Clear(Color.White);
                EmbGraphics.DrawDesign(d, 0.15, d.StitchCount, 0, 0, g);
                Assert.True(Helpers.CountPixels(bm, isColour(Color.Magenta)) > 0);
                Assert.True(Helpers.CountPixels(bm, isColour(Helpers.Blue)) > 0);
                Assert.Equal(0, Helpers.CountPixels(bm, isColour(Helpers.Red)));
            }

            // A square around the origin fills the image from its left and top edges.
            EmbDesign square = new EmbDesign();
            square.Blocks.Add(new Block(Helpers.Red));
            foreach (Point p in new[] { new Point(-100, -100), new Point(100, -100), new Point(100, 100), new Point(-100, 100), new Point(-100, -100) })
                square.Blocks[0].AddStitch(p.X, p.Y, false);
            Bitmap framed = EmbGraphics.ToImage(square, 64, 64);
            Assert.True(isColour(Helpers.Red)(framed.GetPixel(0, 48)));
            Assert.True(isColour(Helpers.Red)(framed.GetPixel(48, 0)));
        }

        [Fact]
        public void PalettesMapBothWays()
        {
            Assert.Equal(5, PESColors.ColorToIndex(Color.FromArgb(240, 20, 30)));
            Assert.Equal(Color.FromArgb(237, 23, 31), PESColors.IndexToColor(5));
            // Black maps to the second black, never to index 0.
            Assert.Equal(20, PESColors.ColorToIndex(Color.Black));
            Assert.Equal(1, SEWColors.ColorToIndex(Color.Black));
            Assert.Equal(10, SEWColors.ColorToIndex(Color.FromArgb(250, 5, 5)));
            Assert.Equal(Color.FromArgb(255, 0, 0), SEWColors.IndexToColor(10));
            Assert.Throws<Exception>(() => SEWColors.IndexToColor(79));
            Assert.Throws<Exception>(() => PESColors.IndexToColor(65));
            Assert.Equal(Color.FromArgb(255, 0, 0), HUSColors.indexToRGB(3));
            Assert.Equal(Color.FromArgb(0, 0, 0), HUSColors.indexToRGB(29));
        }

        [Fact]
        public void DecompressReturnsTheOutputStorageFromItsStart()
        {
            byte[] data = { 1, 2, 3, 250, 0, 7 };
            Assert.Equal(data, AL.Decompress(data));
            Assert.Throws<NullReferenceException>(() => AL.Decompress(null));
        }
    }
}
