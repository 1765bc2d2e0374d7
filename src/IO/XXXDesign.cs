/*
 * Converts between EmbDesign and a binary layout with a 256-byte header, a stitch stream and a
 * trailing RGB color list. Write flips a copy vertically, converts its jumps to double jumps,
 * skips the first stitch and encodes the rest as deltas: two signed bytes when they fit, otherwise
 * a 0x7D-prefixed pair of 16-bit values, with 0x7F starting command pairs. Read ignores most of
 * the header and rebuilds positions from an origin of 0,0. It then reads the colors after the end
 * marker and reverses the flip and the jump conversion.
 */
using System;
using System.Linq;
using System.Drawing;
using System.IO;
using StitchEdit.Emb;

namespace StitchEdit.IO
{
    public static class XXXDesign
    {
        public static void Write(string fileName, EmbDesign inputDesign)
        {
            BinaryWriter bFile = new BinaryWriter(File.Open(fileName, FileMode.Create));
            EmbDesign newDesign = inputDesign.Copy();
            EmbUtil.FlipVert(newDesign);
            EmbUtil.ConvertToDoubleJumps(newDesign);

            byte dumByte;
            dumByte = 0x00;
            for (int i = 0; i < 23; i++)
                bFile.Write(dumByte);
            // The cast keeps only the low 16 bits, as does the block count cast below.
            UInt16 numStitches = (UInt16)(newDesign.StitchCount);
            bFile.Write(numStitches);
            dumByte = 0x00;
            for (int i = 0; i < 14; i++)
                bFile.Write(dumByte);
            UInt16 cc = (ushort)(newDesign.Blocks.Count);
            bFile.Write(cc);
            dumByte = 0x00;
            for (int i = 0; i < 4; i++)
                bFile.Write(dumByte);

            UInt16 w = (ushort)(newDesign.Width);  // width
            UInt16 h = (ushort)(newDesign.Height);  // height
            bFile.Write(w);
            bFile.Write(h);

            short offsetX = (short)(GetFinalOffsetX(newDesign));
            short offsetY = (short)(GetFinalOffsetY(newDesign));
            bFile.Write(offsetX);
            bFile.Write(offsetY);

            dumByte = 0x00;
            // This padding brings the position to 0xFC (252), where the placeholder below sits, so
            // the stitch stream starts at 256.
            for (int i = 0; i < 199; i++)
                bFile.Write(dumByte);

            UInt32 startOfData = 0x00;
            bFile.Write(startOfData);       //idx 252

            int x = newDesign.GetStitchAt(0).X;
            int y = newDesign.GetStitchAt(0).Y;
            // The first stitch is skipped and never stored, so Read rebuilds it at 0,0 and
            // positions come back relative to it.
            bool koko = true;

            int tempX = 0;
            int tempY = 0;

            for (int k = 0; k < newDesign.Blocks.Count; k++)
            {
                Block currentBlock = newDesign.Blocks[k];
                foreach (Stitch s in currentBlock.Stitches)
                {
                    if (koko)
                        koko = false;
                    else
                    {
                        if (s.Jump)
                        {
                            bFile.Write((byte)0x7F);  //jump
                            bFile.Write((byte)0x01);
                        }
                        tempX = s.X - x;
                        tempY = s.Y - y;

                        // Deltas above 124 take the long form, so a short-form first byte never
                        // equals the 0x7D to 0x7F codes Read checks for; e.g. tempX 200 and tempY
                        // -5 write 0x7D, then C8 00 and FB FF little-endian.
                        if (tempX > 124 || tempX < -128 || tempY > 124 || tempY < -128)
                        {
                            dumByte = 0x7D;
                            bFile.Write(dumByte);
                            offsetX = (short)tempX;
                            offsetY = (short)tempY;
                            bFile.Write(offsetX);
                            bFile.Write(offsetY);
                        }
                        else
                        {
                            sbyte s1 = (sbyte)tempX;
                            sbyte s2 = (sbyte)tempY;
                            bFile.Write(s1);
                            bFile.Write(s2);
                        }
                        x = s.X;
                        y = s.Y;
                    }
                }
                if (k < newDesign.Blocks.Count - 1)
                {
                    dumByte = 0x7F;  // color change
                    bFile.Write(dumByte);
                    dumByte = 0x08;
                    bFile.Write(dumByte);
                }
            }

            // endOfData is where the end marker goes, and it is patched into the 0xFC placeholder
            // before the marker is written.
            UInt32 endOfData = (uint)(bFile.BaseStream.Position);
            bFile.BaseStream.Position = 0xFC;
            bFile.Write(endOfData);
            bFile.BaseStream.Position = endOfData;
            // End marker 0x7F 0x7F, then a 0x03 byte, the Int32 block count and four bytes per
            // block: R, G, B and a zero.
            dumByte = 0x7F;
            bFile.Write(dumByte);
            bFile.Write(dumByte);
            dumByte = 0x03;
            bFile.Write(dumByte);

            Int32 colorCount = newDesign.Blocks.Count;
            bFile.Write(colorCount);

            foreach (Block b in newDesign.Blocks)
            {
                bFile.Write(b.Color.R);
                bFile.Write(b.Color.G);
                bFile.Write(b.Color.B);
                dumByte = 0;
                bFile.Write(dumByte);
            }
            bFile.Close();
        }

        private static int GetFinalOffsetX(EmbDesign d)
        {
            // Uses the last stitch, not the largest X; e.g. a first X of 10 and a last X of 250
            // give 240.
            int maxX = d.GetStitchAt(d.StitchCount-1).X;

            return (maxX - d.GetStitchAt(0).X) ;
        }

        private static int GetFinalOffsetY(EmbDesign d)
        {
            int maxY = d.GetStitchAt(d.StitchCount - 1).Y;

            return (maxY-d.GetStitchAt(0).Y);
        }

        public static EmbDesign Read(string fileName)
        {
            BinaryReader bFile = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read));
            int val1, val2;
            for (int i = 0; i < 23; i++)
                val1 = bFile.ReadByte();
            // Header fields are read only to move past them; the block count comes from the
            // stream's 0x08 codes, not from this header.
            val1 = bFile.ReadUInt16();
            bFile.BaseStream.Position += 14;
            UInt16 colorCount = bFile.ReadUInt16();

            bFile.BaseStream.Position += 4;
            val1 = bFile.ReadUInt16();
            val1 = bFile.ReadUInt16();
            val1 = bFile.ReadInt16();     // offsetX
            val1 = bFile.ReadInt16();     // offsetY

            bFile.BaseStream.Position += 199;

            UInt32 i1 = bFile.ReadUInt32();

            // READ STITCHES
            EmbDesign d = new EmbDesign();
            Block tempBlock;
            int x, y;
            x = 0;
            y = 0;
            tempBlock = new Block();
            bool jumping = false;
            tempBlock.AddStitch(x, y, false);

            while (true)
            {
                val1 = bFile.ReadSByte();
                val2 = bFile.ReadSByte();
                // 0x7F starts a command: a second 0x7F ends the stream, 0x01 marks the next stitch
                // as a jump and 0x08 closes the current block; other codes are skipped, and
                // continue leaves the position unchanged.
                if (val1 == 0x7F)  // either end of design or color change
                {
                    if (val2 == 0x7F)
                        break;
                    if (val2 == 0x01)
                        jumping = true;
                    if (val2 == 0x08)  // new block
                    {
                        d.Blocks.Add(tempBlock);
                        tempBlock = new Block();
                    }
                    continue;
                }
				else if (val1 == 0x7D)
				{
					// Back up over the second byte, which belongs to the 16-bit X that follows the
					// 0x7D code.
					bFile.BaseStream.Position -= 1;
					val1 = bFile.ReadInt16();
					val2 = bFile.ReadInt16();
				}
				else if(val1==0x7E)
				{
					// The 0x7E long form also marks a jump; Write never emits it.
					jumping=true;
					bFile.BaseStream.Position -= 1;
					val1 = bFile.ReadInt16();
					val2 = bFile.ReadInt16();
				}

				x += val1;
				y += val2;
				tempBlock.AddStitch(x, y, jumping);
				jumping = false;
            }
            d.Blocks.Add(tempBlock);
            // Skips the 0x03 byte and the stored color count; colors are then read one per parsed
            // block.
            bFile.ReadByte();
            bFile.ReadUInt32();
            for (int i = 0; i < d.Blocks.Count; i++)
            {
                int r = bFile.ReadByte();
                int g = bFile.ReadByte();
                int b = bFile.ReadByte();
                bFile.ReadByte();
                d.Blocks[i].Color = Color.FromArgb(r, g, b);
            }

            bFile.Close();
            EmbUtil.FlipVert(d);
            EmbUtil.ConvertToSingleJumps(d);
            return d;
        }
    }
}
