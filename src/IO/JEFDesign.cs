/*
 * Converts between EmbDesign and a binary layout with a fixed header, a color index table and
 * two-byte stitch records. Write works on a copy that is flipped vertically, split at 126 and
 * given double jumps, and Read reverses the flip and the jump conversion after parsing. In the
 * stitch stream, a first byte of -128 starts a command pair (0x01 block change, 0x02 jump prefix,
 * 0x10 end), and any other pair is a signed X and Y delta from the previous stitch. The first
 * stitch is never in the stream: Write stores it as the header origin and Read seeds the first
 * block with it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using StitchEdit.Emb;

namespace StitchEdit.IO
{
    public static class JEFDesign
    {
        public static void Write(string fileName, EmbDesign inputDesign)
        {
            BinaryWriter bFile = new BinaryWriter(File.Open(fileName, FileMode.Create));
            EmbDesign d = inputDesign.Copy();
            EmbUtil.FlipVert(d);
            EmbUtil.SplitStitches(d, 126);
            EmbUtil.ConvertToDoubleJumps(d);

            int dumInt = 0;

            // Placeholder for the offset of the stitch data, overwritten once the header and color
            // tables have been written.
            bFile.Write(dumInt); // stitch index
            dumInt = 0x0A;
            bFile.Write(dumInt);

            byte dumByte = 0;
            for (int i = 0; i < 16; i++)
                bFile.Write(dumByte);
            int colorCount = d.Blocks.Count;
            bFile.Write(colorCount);
            // Counts stitches, jumps and the Blocks.Count - 1 block-change records; e.g. a
            // StitchCount of 100, a JumpCount of 4 and 3 blocks give 106.
            dumInt = d.StitchCount + d.JumpCount + (d.Blocks.Count - 1);
            bFile.Write(dumInt); // number of stitching positions
            dumInt = 0;
            bFile.Write(dumInt); // hoop number

            dumInt = d.GetStitchAt(0).X;
            bFile.Write(dumInt); // X origin
            dumInt = d.GetStitchAt(0).Y;
            bFile.Write(dumInt); // Y origin
            dumInt = d.GetStitchAt(0).X;
            bFile.Write(dumInt); // range max left
            dumInt = d.GetStitchAt(0).Y;
            bFile.Write(dumInt); // range max top

            // Each placement value centres the design in the area that Read's log text names, e.g.
            // a width of 500 gives (1100 - 500) / 2 = 300.
            dumInt = (int)(1100 - d.Width) / 2;
            bFile.Write(dumInt); // placement left
            dumInt = (int)(1100 - d.Height) / 2;
            bFile.Write(dumInt); // placement top
            dumInt = (int)(1100 - d.Width) / 2;
            bFile.Write(dumInt); // placement right
            dumInt = (int)(1100 - d.Height) / 2;
            bFile.Write(dumInt); // placement bottom

            dumByte = 0xFF;
            for (int i = 0; i < 16; i++)
                bFile.Write(dumByte);
            dumInt = (int)(1400 - d.Width) / 2;
            bFile.Write(dumInt); // placement left
            dumInt = (int)(2000 - d.Height) / 2;
            bFile.Write(dumInt); // placement top
            dumInt = (int)(1400 - d.Width) / 2;
            bFile.Write(dumInt); // placement right
            dumInt = (int)(2000 - d.Height) / 2;
            bFile.Write(dumInt); // placement bottom
            dumInt = (int)(1260 - d.Width) / 2;
            bFile.Write(dumInt); // placement left
            dumInt = (int)(1100 - d.Height) / 2;
            bFile.Write(dumInt); // placement top
            dumInt = (int)(1260 - d.Width) / 2;
            bFile.Write(dumInt); // placement right
            dumInt = (int)(1100 - d.Height) / 2;
            bFile.Write(dumInt); // placement bottom

            // Write out the list of thread colors
            foreach (Block b in d.Blocks)
            {
                // Each block's color is stored as its nearest SEW table index, so colors not in
                // the table come back as that nearest entry.
                int colorIndex = SEWColors.ColorToIndex(b.Color);
                bFile.Write(colorIndex);
            }

            // One 0x0D value per color follows the index table; Read skips these by length without
            // checking them.
            dumInt = 0x0D;
            for (int i = 0; i < colorCount; i++)
                bFile.Write(dumInt);

            // Write stitching data
            uint startOfStitchingData = (uint)bFile.BaseStream.Position;
            // Patch the placeholder at offset 0 with the start of the stitch data, then return
            // there.
            bFile.BaseStream.Position = 0x00;
            bFile.Write(startOfStitchingData);
            bFile.BaseStream.Position = startOfStitchingData;

            int x = d.GetStitchAt(0).X;
            int y = d.GetStitchAt(0).Y;
            // Skips the first stitch, which is already stored as the header origin; koko is
            // cleared on it and stays false for all later blocks.
            bool koko = true;

            sbyte dx = 0;
            sbyte dy = 0;
            for (int k = 0; k < d.Blocks.Count; k++)
            {
                Block currentBlock = d.Blocks[k];
                foreach (Stitch s in currentBlock.Stitches)
                {
                    if (koko)
                        koko = false;
                    else
                    {
                        if (s.Jump)
                        {
                            bFile.Write((sbyte)(-128));
                            bFile.Write((sbyte)(0x02));
                        }
                        // The cast keeps only the low 8 bits of each delta, so the output depends
                        // on every delta lying within -127..127 after the split; a first byte of
                        // -128 reads back as a command.
                        dx = (sbyte)(s.X - x);
                        dy = (sbyte)(s.Y - y);
                        bFile.Write(dx);
                        bFile.Write(dy);
                        x = s.X;
                        y = s.Y;
                    }
                }
                // No block change follows the last block; the end record closes the stream
                // instead.
                if (k < d.Blocks.Count - 1)
                {
                    bFile.Write((sbyte)(-128));
                    bFile.Write((sbyte)(0x01));  // color change
                }
            }

            bFile.Write((sbyte)(-128));
            bFile.Write((sbyte)(0x10)); // end
            bFile.Close();
        }

        public static EmbDesign Read(string fileName)
        {
            BinaryReader bFile = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read));
            int val1, val2;

            // Header offset of the stitch data; it wins over the computed position if the two
            // disagree.
            long strOffset = bFile.ReadUInt32();
            long unk1 = bFile.ReadUInt32();
            if (unk1 != 10)
            {
                bFile.Close();
                throw new Exception("Not a valid JEF file!");
            }
            bFile.BaseStream.Position += 0x10;
            // Color count; most later header values are only logged or read to move past them, in
            // the same order Write stores them.
            val1 = bFile.ReadInt32();
            unk1 = bFile.ReadUInt32();
            Console.WriteLine("Number of records = " + unk1);
            unk1 = bFile.ReadUInt32();
            Console.WriteLine("Hoop number: " + unk1);
            int xPos = bFile.ReadInt32();
            Console.WriteLine("Start X: = " + xPos);
            int yPos = bFile.ReadInt32();
            Console.WriteLine("Start Y: = " + yPos);
            unk1 = bFile.ReadInt32();  // hoop rects
            unk1 = bFile.ReadInt32();
            unk1 = bFile.ReadInt32();
            Console.WriteLine("(1100x1100 hoop) X placement = " + unk1);
            unk1 = bFile.ReadInt32();
            Console.WriteLine("(1100x1100 hoop) Y placement = " + unk1);
            unk1 = bFile.ReadInt32();
            unk1 = bFile.ReadInt32();
            bFile.BaseStream.Position += 0x10;
            unk1 = bFile.ReadInt32();
            Console.WriteLine("(1400x2000 hoop) X placement = " + unk1);
            unk1 = bFile.ReadInt32();
            Console.WriteLine("(1400x2000 hoop) Y placement = " + unk1);
            unk1 = bFile.ReadInt32();
            unk1 = bFile.ReadInt32();
            unk1 = bFile.ReadInt32();
            Console.WriteLine("(1260x1100 hoop) X placement = " + unk1);
            unk1 = bFile.ReadInt32();
            Console.WriteLine("(1260x1100 hoop) Y placement = " + unk1);
            unk1 = bFile.ReadInt32();
            unk1 = bFile.ReadInt32();

            List<Color> readColors = new List<Color>();
            for (int i = 0; i < val1; i++)
            {
                val2 = bFile.ReadInt32();
                readColors.Add(SEWColors.IndexToColor(val2));
            }
            bFile.BaseStream.Position += val1 * 4;
            if (bFile.BaseStream.Position != strOffset)
            {
                Console.WriteLine("Current index does not match data index! " + bFile.BaseStream.Position + " " + strOffset);
                bFile.BaseStream.Position = strOffset;
            }

            // READ STITCHES
            EmbDesign d = new EmbDesign();
            Block tempBlock;
            int x, y;
            x = xPos;
            y = yPos;
            tempBlock = new Block();
            bool jumping = false;
            // Seeds the first block with the header origin, the stitch that Write leaves out of
            // the stream.
            tempBlock.AddStitch(x, y, false);

            while (true)
            {
                val1 = bFile.ReadSByte();
                val2 = bFile.ReadSByte();
                // Command pairs set state and add no stitch, and codes other than 0x10, 0x01 and
                // 0x02 are ignored. The loop ends only on 0x10, so a stream without it ends in an
                // EndOfStreamException from the reader.
                if (val1 == -128)
                {
                    if (val2 == 0x10)
                        break;
                    else if (val2 == 0x01)
                    {
                        d.Blocks.Add(tempBlock);
                        // A new block starts empty, and its first stitch comes from the next
                        // delta.
                        tempBlock = new Block();
                    }
                    else if (val2 == 0x02)
                        jumping = true;
                }
                else
                {
                    x += val1;
                    y += val2;
                    tempBlock.AddStitch(x, y, jumping);
                    // The jump flag applies only to the stitch right after a 0x02 pair.
                    jumping = false;
                }
            }
            d.Blocks.Add(tempBlock);
            bFile.Close();

            // PARSE COLOR LIST
            for (int i = 0; i < d.Blocks.Count; i++)
            {
                // Colors are matched to blocks by position, which needs at least as many colors as
                // blocks.
                d.Blocks[i].Color = readColors[i];
            }
            EmbUtil.FlipVert(d);
            EmbUtil.ConvertToSingleJumps(d);
            return d;
        }
    }
}
