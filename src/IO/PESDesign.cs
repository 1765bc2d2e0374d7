/*
 * Reads and writes PES embroidery files, which hold a PES part with CSewSeg stitch entries
 * followed by a PEC part with its own delta-coded stitches and preview bitmaps. Read goes through
 * ReadCSewSeg; ReadPec decodes the PEC stitch stream instead and is not called from Read. Write
 * works on a copy: it flips it, writes the CSewSeg entries, flips it back, then writes the PEC
 * header, stitches and previews. It seeks back to fill in the PEC offset at byte 8 and a length in
 * the stitch header once they are known. Colors pass through PESColors index mappings both ways.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Imaging;

using System.IO;

using StitchEdit.Emb;

namespace StitchEdit.IO
{
    public static class PESDesign
    {
        /// <summary>
        /// The distance threshold ReadPec passes to EmbUtil.SetAsJumps; ReadCSewSeg takes its jumps
        /// from entry types instead.
        /// </summary>
        public const int jumpLength = 100;
        
        public static EmbDesign Read(string fileName)
        {
            // Only the CSewSeg entries are used, so only files whose header is exactly #PES0001
            // open this way.
            return ReadCSewSeg(fileName);
        }        

        /// <summary>
        /// Needs a design with at least one block and at least one stitch, because the header reads
        /// Blocks[0] and GetStitchAt(0) directly.
        /// </summary>
        public static void Write(string fileName, EmbDesign inputDesign)
        {
            BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Create));

            //Make a copy so that the design isn't flipped
            EmbDesign design = inputDesign.Copy();

            //flip
            EmbUtil.FlipVert(design);

            //write PES file info
            writer.Write("#PES0001".ToCharArray());//version
            
            //write PEC using offset
            writer.Write(0);

            //create PEC section
            writer.Write((short)0); //unknown val
            writer.Write((short)1); //unknown val
            writer.Write((short)1); //unknown val

            writer.Write((ushort)0xFFFF);
            writer.Write((short)0); //unknown val
            writer.Write((short)0x0007); //length of image chars 
            // Exactly seven characters, matching the 7 written just before it; a different name
            // would need that count changed as well.
            writer.Write("CEmbOne".ToCharArray());

            //Write the size of the image
            int newX = (2000 - design.Width) / 2;
            // Centers the design in a 2000-unit square: a design 600 wide gives newX = (2000 -
            // 600) / 2 = 700 and a right edge of 1300.
            writer.Write((ushort)newX);
            int newY = (2000 - design.Height) / 2;
            writer.Write((ushort)newY);
            writer.Write((ushort)(newX + design.Width));
            writer.Write((ushort)(newY + design.Height));
            // The same four bounds are written a second time.
            writer.Write((ushort)newX);
            writer.Write((ushort)newY);
            writer.Write((ushort)(newX + design.Width));
            writer.Write((ushort)(newY + design.Height));                        

            writer.Write((ushort)0);
            writer.Write((ushort)0x3F80);            
            int i;
            for (i = 0; i < 10; i++)
                writer.Write((byte)0);
            writer.Write((ushort)0x3F80);
            for (i = 0; i < 3; i++)
                writer.Write((byte)0);
            writer.Write((byte)68);
            writer.Write((byte)0);            
            writer.Write((ushort)0);
            writer.Write((byte)68);

            //always image 1 (not rotated)
            writer.Write((byte)1);
            //0's
            for(i = 0; i < 5; i++)
                writer.Write((byte)0);
            //write width and height
            writer.Write((ushort)design.Width);
            writer.Write((ushort)design.Height);
            //0's
            for (i = 0; i < 8; i++)
                writer.Write((byte)0);

            //0 stitches
            writer.Write((short)0);
            //Write image bound per file spec
            writer.Write((ushort)65535);
            //unknown values
            writer.Write((short)0);
            writer.Write((short)0x0007);
            //name of stitch layout
            writer.Write("CSewSeg".ToCharArray());
            // ReadCSewSeg seeks to byte 104, which is exactly here. This leading entry has type 1,
            // so the reader reads its two points, keeps neither, and marks the next stitch it adds
            // as a jump.
            writer.Write((short)0x0001);

            // This entry carries the first block's color index, so ReadCSewSeg gives that color to
            // its first block.
            int color = PESColors.ColorToIndex(design.Blocks[0].Color);

            writer.Write((short)color); //color of block 1
            // The point count, which tells the reader to step over the two points that follow.
            writer.Write((short)0x0002);            
            writer.Write((short)0x0);
            writer.Write((short)0x0);
            // Y is negated here and in the block loop, on top of the earlier FlipVert; ReadCSewSeg
            // reads values as they stand and leaves the rest to EmbUtil.FixStitchCoords.
            writer.Write((short)design.GetStitchAt(0).X); //starting point
            writer.Write((short)(design.GetStitchAt(0).Y * -1));
            // The reader keeps going while the short after an entry's points equals -32765.
            writer.Write((short)-32765);

            var stitchNumber = 0;
            int j;
            Block block;
            for (j = 0; j < design.Blocks.Count; j++)
            {
                block = design.Blocks[j];

                // Type 0 entries hold real stitches; the reader adds each of their points to the
                // current block.
                writer.Write((short)0x0); //block 1
                color = PESColors.ColorToIndex(block.Color);
                writer.Write((short)color); //color
                // The reader reads exactly this many X/Y pairs before the trailing short.
                writer.Write((short)block.Stitches.Count); //number of stitchs

                foreach (Stitch stitch in block.Stitches)
                {
                    writer.Write((short)(stitch.X));
                    writer.Write((short)(stitch.Y * -1));
                }
                writer.Write((short)-32765); //end of block
            }
            
            //flip back for pec images
            EmbUtil.FlipVert(design);

            //overwrite two last stopping bytes
            writer.BaseStream.Position -= 2;
            // Replaces the last -32765 with the 32-bit block count. The low half of that count is
            // what ReadCSewSeg reads as the trailing short, and since it is not -32765 the loop
            // stops after the last block.
            writer.Write((int)design.Blocks.Count);
            // One color index and a zero follow for each block, then a final zero.
            for (stitchNumber = 0; stitchNumber < design.Blocks.Count; stitchNumber++)
            {
                writer.Write((short)(PESColors.ColorToIndex(design.Blocks[stitchNumber].Color)));
                writer.Write((short)0x0);
            }
            writer.Write((short)0x0);


            // PEC section
            long startPecBlock = writer.BaseStream.Position;

            // Byte 8 was written as 0 at the start and now gets the PEC part's real offset, which
            // ReadPec seeks to.
            writer.BaseStream.Position = 8;
            writer.Write((uint)startPecBlock);
            writer.BaseStream.Position = startPecBlock;

            //PEC header stuff            
            writer.Write("LA:".ToCharArray());

            // The file name, without its folder or extension, becomes the label after "LA:".
            string name = Path.GetFileNameWithoutExtension(fileName);
            // The name is padded or cut to 16 characters of one byte each, so the fixed PEC layout
            // that follows keeps its place.
            writer.Write(System.Text.Encoding.ASCII.GetBytes(name.PadRight(16, ' ').Substring(0, 16)));
            writer.Write((byte)13); //hybrid mode
            for (i = 0; i < 12; i++)
                writer.Write((byte)0x20);
            writer.Write((ushort)0xFF);
            writer.Write((ushort)0x2606);
            for (i = 0; i < 12; i++)
                writer.Write((byte)0x20);
            // This byte falls at PEC offset 48, as "LA:", the 16-character name and the fixed
            // bytes before it add up to 48. ReadPec adds one to it to get its color count.
            writer.Write((byte)(design.Blocks.Count - 1)); //blocks - 1

            // One PEC color index per block, starting at offset 49.
            foreach (Block thread in design.Blocks)            
                writer.Write((byte)(PESColors.ColorToIndex(thread.Color)));

            //write spaces until 512 bytes
            long offset = writer.BaseStream.Position;
            long pos;
            // Pads with spaces up to PEC offset 512, the fixed place where the stitch header
            // starts and where ReadPec expects it; the color list has to end before that.
            for (pos = offset; pos < startPecBlock + 512; pos++)
                writer.Write((byte)0x20);

            // This stitch header is 16 bytes, so stitch data begins at PEC offset 528.
            writer.Write((ushort)(0));
            writer.Write((ushort)(0));
            writer.Write((byte)(0));
            writer.Write((byte)0x31); //graphic mode
            writer.Write((byte)0xFF); //(Unknown)
            writer.Write((byte)0xF0); //(Unknown)

            //write width and height
            writer.Write((ushort)design.Width);
            writer.Write((ushort)design.Height);

            //write pec image offset values
            writer.Write((ushort)480);
            writer.Write((ushort)432);                        
            
            // The running position starts at the first stitch, which is skipped through first, so
            // every later stitch is written as its difference from the one before, across block
            // boundaries too.
            int xx = design.GetStitchAt(0).X;
            int yy = design.GetStitchAt(0).Y;

            bool first = true;
            int dx = 0;
            int dy = 0;

            for (stitchNumber = 0; stitchNumber < design.Blocks.Count; stitchNumber++)
            {
                Block thread = design.Blocks[stitchNumber];

                //Encode stitches
                foreach (Stitch st in thread.Stitches)
                {
                    //create short stitch                               
                    if(first)
                        first = false;
                    else
                    {
                        dx = st.X - xx;
                        xx = st.X;

                        // Deltas beyond ±63 take a two-byte long form whose first byte has its top
                        // bit set; smaller ones fit in one byte.
                        if (dx > 63 || dx < -63)
                        {
                            int b0, b1;

                            int f1 = dx / 256;
                            if (dx < 0)
                            {
                                // For negatives, the high part is that of dx + 4096, which keeps it
                                // within the low four bits; e.g. -100 gives b0 15, b1 156, and so
                                // 0x8F, and -256 gives b0 15, b1 256, written as 0.
                                b0 = (dx + 4096) / 256;
                                if (f1 < 0)
                                    b1 = (dx % 256) + 256;
                                else
                                    b1 = dx + 256;
                            }
                            else
                            {
                                // For positives, b0 is the high part and b1 the remainder: 300
                                // gives 1 and 44, written as 0x81 0x2C once the top bit is set,
                                // and 100 gives 0x80 0x64.
                                b0 = f1;
                                if (f1 > 0)
                                    b1 = dx % 256;
                                else
                                    b1 = dx;
                            }
                            b0 |= 128;
                            writer.Write((byte)b0);
                            writer.Write((byte)b1);                           
                        }
                        else
                        {
                            int val;
                            // Short form: a negative delta is stored as dx + 128, so -5 becomes
                            // 123 (0x7B), while 0 to 63 are stored as they are. ReadPec subtracts
                            // 128 from bytes of 0x40 and up.
                            if (dx < 0)
                                val = dx + 128;
                            else
                                val = dx;
                            writer.Write((byte)(val));
                        }

                        // Y uses the same coding as X, with its own running position, so each
                        // stitch writes its X bytes and then its Y bytes.
                        dy = st.Y - yy;
                        yy = st.Y;

                        if (dy > 63 || dy < -63)
                        {
                            int b0, b1;

                            int f1 = dy / 256;
                            if (dy < 0)
                            {
                                b0 = (dy + 4096) / 256;
                                if (f1 < 0)
                                    b1 = (dy % 256) + 256;
                                else
                                    b1 = dy + 256;
                            }
                            else
                            {
                                b0 = f1;
                                if (f1 > 0)
                                    b1 = dy % 256;
                                else
                                    b1 = dy;
                            }
                            b0 |= 128;
                            writer.Write((byte)b0);
                            writer.Write((byte)b1);                           
                        }
                        else
                        {
                            int val;
                            if (dy < 0)
                                val = dy + 128;
                            else
                                val = dy;
                            writer.Write((byte)(val));
                        }                        
                    }                    
                }

                //End of a thread section
                if (stitchNumber < design.Blocks.Count - 1)
                {
                    // Written only between blocks, not after the last one: 0xFE 0xB0 and then the
                    // color index of the block just ended. ReadPec starts a new block when it sees
                    // this.
                    writer.Write((byte)0xFE);
                    writer.Write((byte)0xB0);
                    color = (PESColors.ColorToIndex(thread.Color));
                    writer.Write((byte)(color));
                }
            }

            //end of file character
            writer.Write((byte)0xFF);

            //set the blocks in the pec data from the PES header data            
            long pecEnd = writer.BaseStream.Position;
            // Two bytes into the stitch header, writes the length from the header's start to the
            // preview images, then overwrites its top byte with 0x31.
            writer.BaseStream.Position = startPecBlock + 514;
            writer.Write((uint)(pecEnd - startPecBlock - 512));
            // Writing the uint overwrote the 0x31 at offset 517; putting it back leaves a
            // three-byte length in offsets 514 to 516. The length counts from the 16-byte stitch
            // header, so 100 stitch bytes give 116.
            writer.BaseStream.Position -= 1;
            writer.Write((byte)0x31);

            writer.BaseStream.Position = pecEnd;

            int t;
            // t starts at -1, so PECImage.ToImage is called for Blocks.Count + 1 images. ReadPec
            // likewise reads numColors + 1 bitmaps.
            for (t = -1; t < design.Blocks.Count; t++)
            {
                byte[] img = PECImage.ToImage(design, t);
                writer.Write(img);
            }

            writer.Close();
        }

        /// <summary>
        /// Builds the design from the PEC stitch stream rather than from CSewSeg, and writes the
        /// preview bitmaps it reads to pesImage.png in the working directory.
        /// </summary>
        public static EmbDesign ReadPec(string fileName)
        {            
            BinaryReader reader = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read));

            string header = "";
            byte val;
            int i;
            for (i = 0; i < 8; i++)
            {
                val = reader.ReadByte();
                header += (char)val;
            }

            if (!header.StartsWith("#PES"))
            {
                reader.Close();
                throw new Exception("Unrecognized PES file header!");
            }

            // The PEC offset that Write fills in at byte 8.
            long pesPec = reader.ReadUInt32();
            reader.BaseStream.Position = pesPec;
            reader.BaseStream.Position = pesPec + 48;
            
            // Byte 48 of the PEC part holds the color count minus one.
            int numColors = reader.ReadByte() + 1;

            System.Collections.Generic.List<Color> blockColors = new System.Collections.Generic.List<Color>();
            for (i = 0; i < numColors; i++)
            {
                blockColors.Add(PESColors.IndexToColor(reader.ReadByte()));
            }

            // Skips the 512-byte header and the 16-byte stitch header, landing on the first
            // stitch of the writer's own files.
            reader.BaseStream.Position = pesPec + 512 + 16;

            EmbDesign design = new EmbDesign();
            Block tempBlock = new Block();

            int x = 0;
            int y = 0;
            
            // The PEC stream doesn't code the first point, so a stitch at the origin stands in its
            // place until EmbUtil.FixStitchCoords runs at the end.
            tempBlock.AddStitch(x, y, false); //starting stitch
            
            int j = 0;
            int accumulation = 0;
            int value = 0;
            int val1;
            int val2;

            while (true)
            {
                val1 = reader.ReadByte();
                // 0xFF ends the stitch data. If the stream ends first, ReadByte throws
                // EndOfStreamException.
                if (val1 == 0xFF)
                    break;

                val2 = reader.ReadByte();
                if (val1 == 0xFE && val2 == 0xB0)
                {
                    // This color byte is not used; block colors come from the list read at offset
                    // 49.
                    val1 = reader.ReadByte(); //actually block color
                    design.Blocks.Add(tempBlock);
                    tempBlock = new Block();
                }
                else
                {
                    // Long form: the low four bits of the first byte are the high part, taken as
                    // negative when they are 8 or more. Write's -100 comes as 0x8F 156 and gives
                    // 156 - 256 + 0 = -100; 0x81 0x2C gives 256 + 44 = 300.
                    if (val1 >= 0x80 && val1 <= 0xFE)
                    {
                        if ((val1 & 0xF) <= 7)                        
                            value = (val1 & 0xF) * 256 + val2;//no signbit                            
                        else                        
                            value = val2 - 0x100 + ((val1 & 0xF) - 0xF) * 256;//signbit                        

                        // The long X form used up the byte held in val2, so the first Y byte is
                        // fetched here.
                        val2 = reader.ReadByte();                        
                    }
                    else if(val1 < 0x40)
                    {
                        value = val1;
                    }
                    else
                    {                        
                        // Short bytes from 0x40 to 0x7F stand for negatives: 123 gives -5.
                        value = val1 - 128;
                    }

                    // Y follows the same rules; in its long form the second byte is read into
                    // val1.
                    if (val2 >= 0x80 && val2 <= 0xFE)
                    {
                        val1 = reader.ReadByte();
                        if((val2 & 0xF) <= 7)                        
                            accumulation = val1 + (val2 & 0xF) * 256;//no signbit
                        else                        
                            accumulation = val1 -0x100 + ((val2 & 0xF) -0x0F) * 256;//signbit
                    }
                    else if(val2 < 0x40)
                    {
                        accumulation = val2;
                    }
                    else
                    {
                        accumulation = val2 - 128;
                    }

                    // Deltas add up into absolute coordinates, carried across color changes.
                    x += value;
                    y += accumulation;
                    tempBlock.AddStitch(x, y, false);
                }
                            
            }
            design.Blocks.Add(tempBlock);

            //set thread colors
            for (i = 0; i < design.Blocks.Count; i++)
                design.Blocks[i].Color = blockColors[i];

            //read images
            int wid = 48;
            // Each preview is 48 pixels wide and 38 rows tall, and numColors + 1 of them lie one
            // after another; a row takes 6 bytes at one bit per pixel.
            int hei = 38 * (numColors + 1);

            Bitmap bm = new Bitmap(wid, hei);

            for (i = 0; i < hei; i++)
            {
                for (j = 0; j < (wid / 8); j++)
                {
                    val1 = reader.ReadByte();

                    for (int k = 0; k < 8; k++)
                    {
                        int bit = Bit.GetBit(val1, k);
                        if (bit == 1)                        
                            bm.SetPixel((j * 8) + k, i, Color.Black);
                        else                        
                            bm.SetPixel((j * 8) + k, i, Color.White);
                    }
                }
            }
            bm.Save("pesImage.png", ImageFormat.Png);            
            bm.Dispose();

            reader.Close();

            //fix stitch points
            EmbUtil.FixStitchCoords(design);
            
            //set as jumps
            EmbUtil.SetAsJumps(PESDesign.jumpLength, design);            

            return design;
        }

        /// <summary>
        /// Walks CSewSeg entries from byte 104. Each entry holds a type, a color index, a point
        /// count, the points and a trailing short. Points of type 1 entries are skipped and only
        /// flag the next stitch as a jump. Entries in a row with the same color index go into one
        /// block, and a new index starts a new block.
        /// </summary>
        public static EmbDesign ReadCSewSeg(string fileName)
        {
            BinaryReader reader = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read));

            string header = "";
            byte val;
            int i;
            for (i = 0; i < 8; i++)
            {
                val = reader.ReadByte();
                header += (char)val;
            }

            if (!header.StartsWith("#PES"))
            {
                reader.Close();
                throw new Exception("Unrecognized PES file header!");
            }
            else if(!header.Equals("#PES0001"))
            {
                // Only #PES0001 is accepted; the fixed seek to byte 104 below matches the layout
                // that Write produces.
                reader.Close();
                throw new Exception("Unable to read " + header);
            }

            //jump to csewseg
            reader.BaseStream.Position = 104;

            EmbDesign design = new EmbDesign();
            
            Block block = new Block();
            bool nextIsJump = false;
            // firstRead lets the first entry set the first block's color without it being compared
            // against the starting prevColor of 0.
            bool firstRead = true;

            int ID, colorIndex, numStitches, stitchX, stitchY, lastStitch;
            int prevColor = 0;

            // get thread colors, save them for after
            do 
            {
                ID = reader.ReadUInt16();
                if (ID == 0)
                {
                    //normal stitch
                }
                else if(ID == 1)
                    nextIsJump = true;                
                else
                {
                    reader.Close();
                    throw new Exception("Unrecognized block type: " + ID);
                }
                colorIndex = reader.ReadUInt16();
                if (firstRead)
                {
                    block.Color = PESColors.IndexToColor(colorIndex);
                    prevColor = colorIndex;
                    firstRead = false;
                }
                // Two adjacent blocks that Write saved with the same color index come back merged
                // into one block.
                if (prevColor != colorIndex)
                {
                    design.Blocks.Add(block);
                    block = new Block(PESColors.IndexToColor(colorIndex));
                    prevColor = colorIndex;
                }


                numStitches = reader.ReadUInt16();
                for (i = 0; i < numStitches; i++)
                {
                    stitchX = reader.ReadInt16();
                    stitchY = reader.ReadInt16();

                    // Points in type 1 entries are read only to move past them.
                    if (ID == 0)
                    {
                        block.AddStitch(stitchX, stitchY, nextIsJump);
                        // The jump flag is cleared after the one stitch it applies to.
                        nextIsJump = false;
                    }
                }                
                // Any value other than -32765 ends the loop, as happens after Write's final block.
                lastStitch = reader.ReadInt16();//some other value 

            } while (lastStitch == -32765);

            reader.Close();
            
            // A block joins the design only when a color change or this line closes it, so the
            // block still being filled is added here.
            design.Blocks.Add(block);

            // No distance-based jump detection runs here, unlike in ReadPec; jumps come only from
            // type 1 entries.
            EmbUtil.FixStitchCoords(design);

            return design;
        }
    }
}
