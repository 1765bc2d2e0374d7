using StitchEdit.Emb;
using System.Drawing;
using System.IO;
using System.Linq;

namespace StitchEdit.IO
{
    /// <summary>
    /// Reads and writes PCS designs: a header, a colour table of four bytes per entry, a 16-bit
    /// stitch count, then nine-byte records holding 32-bit X and Y and a one-byte flag.
    /// </summary>
    public static class PCSDesign
    {
        /// <summary>
        /// Write a PCS file design with the given filename and data.
        /// </summary>
        /// <param name="fileName">The file path where the file should be written</param>
        /// <param name="inputDesign">The EmbDesign object containing stitch data</param>
        public static void Write(string fileName, EmbDesign inputDesign)
        {
            // The writer is only closed at the end, so an exception part-way leaves the file open
            // and partly written.
            BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Create));

            //Make a copy so that the design isn't flipped
            EmbDesign design = inputDesign.Copy();

            //flip design so the stitch coordinates are correct in the file format
            EmbUtil.FlipVert(design);

            //fields
            writer.Write((byte)50);
            // The reader accepts 2 or 3 in this second header byte; this writer always emits 2.
            writer.Write((byte)2);
            // The colour table is always written with 16 entries, so blocks beyond the sixteenth
            // get no colour of their own.
            writer.Write((ushort)16);

            //save the colors
            int i;
            Color col;
            for (i = 0; i < 16; i++)
            {
                // Slots with no matching block are padded with black so the table stays 16 entries
                // of four bytes.
                if (i < design.Blocks.Count)
                {
                    col = design.Blocks.ElementAt(i).Color;
                    writer.Write(col.R);
                    writer.Write(col.G);
                    writer.Write(col.B);
                }
                else
                {
                    writer.Write((byte)0);
                    writer.Write((byte)0);
                    writer.Write((byte)0);
                }

                // Fourth byte of each colour entry, left zero; the reader skips it.
                writer.Write((byte)0);
            }

            //save the number of stitches in the file
            writer.Write((ushort)design.StitchCount);

            //reserved values
            int blockCount = 0;

            //block index
            writer.Write((byte)blockCount);

            // Seven zero bytes plus the flag byte 3 complete a nine-byte record that marks the
            // start of a block.
            int j, k;
            for (j = 0; j < 7; j++)
                writer.Write((byte)0);

            //save first jump stitch
            writer.Write((byte)3);
            
            //save the stitches
            bool firstSaved = false;
            foreach (Block block in design.Blocks)
            {
                foreach (Stitch sti in block.Stitches)
                {
                    // A marker record goes in only once the next block's first stitch is reached,
                    // so an empty block adds no marker of its own.
                    if (firstSaved)
                    {
                        // The marker's first byte is the block number; the reader uses that byte
                        // as the index into the colour table.
                        writer.Write((byte)blockCount);                        
                        for (k = 0; k < 7; k++)
                            writer.Write((byte)0);
                        // Flag 3 marks a colour-change record; the reader treats any other flag as
                        // a stitch.
                        writer.Write((byte)3);

                        firstSaved = false;
                    }
                    // Coordinates are scaled by 153.6 per design unit, so 10 becomes 1536, and
                    // written as signed 32-bit values.
                    writer.Write((int)System.Math.Round(sti.X * 153.6)); //X
                    writer.Write((int)System.Math.Round(sti.Y * 153.6)); //Y
                    // Flag 0 marks an ordinary stitch; the last of these is later overwritten with
                    // 4.
                    writer.Write((byte)0);
                }
                // Counted for every block, empty ones too, so later markers keep their colours.
                blockCount++;
                firstSaved = true;
            }            

            //back up where the terminator was written but not used
            writer.BaseStream.Position -= 1;
            // Steps back one byte onto the last stitch's flag and sets it to 4, so the last record
            // ends the data; with no stitches at all it overwrites the block-start flag instead.
            writer.Write((byte)4);

            writer.Close();
        }

        /// <summary>
        /// Read a PCS file with the given filename.
        /// </summary>
        /// <param name="fileName">The full file path of the file to read</param>
        /// <returns></returns>
        public static EmbDesign Read(string fileName)
        {
            BinaryReader reader = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read));

            //read marker data
            int val = reader.ReadByte();
            // The first byte must be 50 and the second 2 or 3, otherwise the file is rejected.
            if (val != 50)
            {
                reader.Close();
                throw new System.Exception("Not a valid PCS file!");
            }

            val = reader.ReadByte();
            // The header check also accepts 3 here, which the writer never writes.
            if (val != 2 && val != 3)
            {
                reader.Close();
                throw new System.Exception("Not a valid PCS file!");
            }

            //number of colors
            int colorCount = reader.ReadUInt16();

            //create the design
            EmbDesign design = new EmbDesign();

            //create the colors list
            System.Collections.Generic.List<Color> colors = new System.Collections.Generic.List<Color>();

            //read the colors            
            int red, green, blue, i;
            // Each colour entry is R, G, B and one skipped byte, matching the four bytes per entry
            // the writer emits.
            for (i = 0; i < colorCount; i++)
            {
                red = reader.ReadByte();
                green = reader.ReadByte();
                blue = reader.ReadByte();

                reader.ReadByte();

                colors.Add(Color.FromArgb(red, green, blue));
            }

            //number of stitches
            int numStitches = reader.ReadUInt16();

            //variables for reading the file
            long x;
            long y;
            // jump holds the first byte of each record, which is the block number on colour-change
            // records.
            int jump, count;
            int tempX = 0;
            int tempY = 0;
            int numStitchesRead = 0;
            Block tempBlock = null;

            do
            {
                jump = reader.ReadByte();
                // Steps back one byte so the X value is read starting from the byte just read as
                // jump.
                reader.BaseStream.Position -= 1;
                x = reader.ReadInt32();
                y = reader.ReadInt32();
                count = reader.ReadByte();
                // A flag of 3 closes the current block and opens a new one; its colour comes from
                // the table by block number, or is black if the number is out of range.
                if (count == 3)
                {
                    if (tempBlock != null)
                        design.Blocks.Add(tempBlock);

                    // A block number beyond the colour table falls back to the default Block
                    // colour, black.
                    if (jump < colors.Count)
                        tempBlock = new Block(colors[jump]);
                    else
                        tempBlock = new Block();
                }
                else
                {
                    // A stitch record that appears before any block-start record means the data is
                    // malformed.
                    if (tempBlock == null)
                    {
                        reader.Close();
                        throw new System.Exception("Not a valid PCS file!");
                    }

                    // Reverses the writer's scaling: 1536 / 153.6 = 10.
                    tempX = (int)System.Math.Round((double)x / 153.6);
                    tempY = (int)System.Math.Round((double)y / 153.6);

                    tempBlock.AddStitch(tempX, tempY, false);
                    numStitchesRead++;
                }                

            } while (numStitchesRead != numStitches);

            reader.Close();

            // The last block is added after the loop, since only a later flag-3 record triggers
            // adding the block before it.
            design.Blocks.Add(tempBlock);

            //flip the design to account for the weird coordinate system
            EmbUtil.FlipVert(design);

            //set jumps
            EmbUtil.SetAsJumps(120, design);

            return design;
        }
    }
}
