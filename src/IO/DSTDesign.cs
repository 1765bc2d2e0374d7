using System;
using System.IO;
using System.Text;

using StitchEdit.Emb;

namespace StitchEdit.IO
{
    /// <summary>
    /// Writes DST as a 512-byte text header and 3-byte records of balanced ternary moves, with
    /// colours kept apart in a .rgb file beside it, as EXP does.
    /// </summary>
    public static class DSTDesign
    {
        // Weights of the balanced ternary digits, and for each the bit of +x, -x, +y, -y as
        // byte * 8 + bit over the three record bytes.
        private static readonly int[] weights = { 81, 27, 9, 3, 1 };
        private static readonly int[,] bits =
        {
            { 18, 19, 21, 20 },
            { 10, 11, 13, 12 },
            { 2, 3, 5, 4 },
            { 8, 9, 15, 14 },
            { 0, 1, 7, 6 }
        };

        public static void Write(string fileName, EmbDesign inputDesign)
        {
            //Make a copy so that the design isn't flipped
            EmbDesign design = inputDesign.Copy();

            //flip design so the stitch coordinates are correct in the file format
            EmbUtil.FlipVert(design);

            //Split stitches longer than one record can move
            EmbUtil.SplitStitches(design, 121);

            //replace jump stitches with double jump stitches
            EmbUtil.ConvertToDoubleJumps(design);

            MemoryStream records = new MemoryStream();
            Stitch first = design.GetStitchAt(0);
            int prevX = first.X;
            int prevY = first.Y;

            for (int k = 0; k < design.Blocks.Count; k++)
            {
                foreach (Stitch sti in design.Blocks[k].Stitches)
                {
                    // The first stitch sets the origin and writes no record, as in EXP.
                    if (sti == first) continue;
                    records.Write(Encode(sti.X - prevX, sti.Y - prevY, sti.Jump ? 0x83 : 0x03), 0, 3);
                    prevX = sti.X;
                    prevY = sti.Y;
                }
                // Colour changes go between blocks only.
                if (k < design.Blocks.Count - 1)
                    records.Write(new byte[] { 0, 0, 0xC3 }, 0, 3);
            }
            records.Write(new byte[] { 0, 0, 0xF3 }, 0, 3);

            string label = Path.GetFileNameWithoutExtension(fileName).PadRight(16, ' ').Substring(0, 16);
            string header = "LA:" + label + "\r" +
                            "ST:" + string.Format("{0,7}", records.Length / 3) + "\r" +
                            "CO:" + string.Format("{0,3}", design.Blocks.Count - 1) + "\r" +
                            "+X:" + string.Format("{0,5}", design.MaxX - first.X) + "\r" +
                            "-X:" + string.Format("{0,5}", first.X - design.MinX) + "\r" +
                            "+Y:" + string.Format("{0,5}", design.MaxY - first.Y) + "\r" +
                            "-Y:" + string.Format("{0,5}", first.Y - design.MinY) + "\r" +
                            "AX:" + Signed(prevX - first.X) + "\r" +
                            "AY:" + Signed(prevY - first.Y) + "\r" +
                            "MX:" + Signed(0) + "\r" +
                            "MY:" + Signed(0) + "\r" +
                            "PD:******\r\x1A";

            BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Create));
            writer.Write(Encoding.ASCII.GetBytes(header.PadRight(512, ' ')));
            writer.Write(records.ToArray());
            writer.Close();

            //Save a rgb file for the colors
            RGBFile.Write(Path.ChangeExtension(fileName, ".rgb"), design);
        }

        private static string Signed(int value)
        {
            return (value < 0 ? "-" : "+") + string.Format("{0,5}", Math.Abs(value));
        }

        /// <summary>
        /// dx and dy must lie in -121..121, the sum of all weights.
        /// </summary>
        private static byte[] Encode(int dx, int dy, int flags)
        {
            int bitsSet = flags << 16;
            for (int w = 0; w < weights.Length; w++)
            {
                int weight = weights[w];
                // A digit is taken where the rest is over half the weight, so it ends at zero.
                if (dx > weight / 2) { bitsSet |= 1 << bits[w, 0]; dx -= weight; }
                else if (dx < -weight / 2) { bitsSet |= 1 << bits[w, 1]; dx += weight; }
                if (dy > weight / 2) { bitsSet |= 1 << bits[w, 2]; dy -= weight; }
                else if (dy < -weight / 2) { bitsSet |= 1 << bits[w, 3]; dy += weight; }
            }
            return new byte[] { (byte)bitsSet, (byte)(bitsSet >> 8), (byte)(bitsSet >> 16) };
        }

        public static EmbDesign Read(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);

            EmbDesign design = new EmbDesign();
            Block stitchBlock = new Block();
            // The reader begins with a 0,0 stitch for the writer's unwritten first point.
            stitchBlock.AddStitch(0, 0, false);

            int totalX = 0;
            int totalY = 0;

            // Records start after the 512-byte header and run to the end record.
            for (int i = 512; i + 3 <= data.Length; i += 3)
            {
                int record = data[i] | (data[i + 1] << 8) | (data[i + 2] << 16);
                if (record == 0xF30000)
                    break;

                for (int w = 0; w < weights.Length; w++)
                {
                    totalX += weights[w] * (Bit.GetBit(record, bits[w, 0]) - Bit.GetBit(record, bits[w, 1]));
                    totalY += weights[w] * (Bit.GetBit(record, bits[w, 2]) - Bit.GetBit(record, bits[w, 3]));
                }

                if ((data[i + 2] & 0xC3) == 0xC3)
                {
                    design.Blocks.Add(stitchBlock);
                    stitchBlock = new Block();
                }
                else
                {
                    stitchBlock.AddStitch(totalX, totalY, (data[i + 2] & 0x80) != 0);
                }
            }

            //add the last block
            design.Blocks.Add(stitchBlock);

            // Flipped back, jumps converted and colours from the .rgb file or made up, as EXP does.
            return EXPDesign.FinishRead(fileName, design);
        }
    }
}
