using System.IO;
using StitchEdit.Emb;

using System.Linq;

namespace StitchEdit.IO
{
    /// <summary>
    /// Writes EXP as byte pairs of signed deltas, with colours kept apart in a .rgb file beside it.
    /// </summary>
    public static class EXPDesign
    {
        public static void Write(string fileName, EmbDesign inputDesign)
        {
            BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Create));

            //Make a copy so that the design isn't flipped
            EmbDesign design = inputDesign.Copy();

            //flip design so the stitch coordinates are correct in the file format
            EmbUtil.FlipVert(design);

            //Split stitches larger than 127 stitches
            EmbUtil.SplitStitches(design, 127);

            //replace jump stitches with double jump stitches
            EmbUtil.ConvertToDoubleJumps(design);

            int prevX = 0;
            int prevY = 0;
            int dx = 0;
            int dy = 0;
            bool firstSaved = false;
            bool istart = true;

            foreach (Block block in design.Blocks)
            {
                foreach (Stitch sti in block.Stitches)
                {                    
                    if (firstSaved)
                    {
                        // Only moves that changed both X and Y get a 0,0 stitch before the colour
                        // change.
                        if (dx != 0 && dy != 0)
                        {
                            writer.Write((sbyte)0);
                            writer.Write((sbyte)0);
                        }
                        // -128 then 1 marks a colour change; the two zeros after it are a zero
                        // move.
                        writer.Write((sbyte)-128);
                        writer.Write((sbyte)1);
                        writer.Write((sbyte)0);
                        writer.Write((sbyte)0);
                        firstSaved = false;
                    }

                    if (sti.Jump)
                    {
                        // -128 then 2 flags the next delta as a jump.
                        writer.Write((sbyte)-128);
                        writer.Write((sbyte)2);
                    }

                    // The first stitch sets the origin and writes no bytes, so it must be at 0,0
                    // to match the reader's start.
                    if (istart)
                    {
                        prevX = sti.X;
                        prevY = sti.Y;
                        istart = false;
                    }
                    else
                    {
                        dx = sti.X - prevX;
                        dy = sti.Y - prevY;
                        writer.Write((sbyte)dx);
                        writer.Write((sbyte)dy);
                        prevX = sti.X;
                        prevY = sti.Y;
                    }                   
                }
                // An empty block gets a colour change of its own, so the .rgb colours stay in step.
                if (firstSaved && block.Stitches.Count == 0)
                    writer.Write(new byte[] { 0x80, 1, 0, 0 });
                firstSaved = true;   
            }

            writer.Close();

            //Save a rgb file for the colors
            string rgbPath = Path.ChangeExtension(fileName, ".rgb");
            // Written from the flipped copy; the colours are not affected by the flip.
            RGBFile.Write(rgbPath, design);
        }

        public static EmbDesign Read(string fileName)
        {
            BinaryReader reader = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read));

            EmbDesign design = new EmbDesign();
            Block stitchBlock = new Block();
            // The reader begins with a 0,0 stitch for the writer's unwritten first point.
            stitchBlock.AddStitch(0, 0, false);

            sbyte x;
            sbyte y;

            int totalX = 0;
            int totalY = 0;
            bool nextIsJump = false;
            
            long len = reader.BaseStream.Length;

            // Reads in pairs until the stream length; an odd-length file throws on the last byte.
            for (int i = 0; i < len; i += 2)
            {
                x = reader.ReadSByte();
                y = reader.ReadSByte();
                if (x == -128)
                {
                    if (y == 1)
                    {
                        design.Blocks.Add(stitchBlock);
                        stitchBlock = new Block();
                    }
                    else if (y == 2 || y == 4)
                        nextIsJump = true;
                }
                else
                {
                    totalX += x;
                    totalY += y;
                    stitchBlock.Stitches.Add(new Stitch(totalX, totalY, nextIsJump));
                    nextIsJump = false;
                }
            }

            reader.Close();

            //add the last block
            design.Blocks.Add(stitchBlock);            

            return FinishRead(fileName, design);
        }

        /// <summary>
        /// Flips the decoded design back, converts its jumps and gives it its colours; DSTDesign.Read
        /// ends the same way.
        /// </summary>
        internal static EmbDesign FinishRead(string fileName, EmbDesign design)
        {
            //flip design so the stitch coordinates are correct in the file format
            EmbUtil.FlipVert(design);

            //find single jumps using jump markers and distance
            EmbUtil.ConvertToSingleJumps(design);

            //try to read a thread colors file, if it doesn't exist, make some up
            string rgbPath = Path.ChangeExtension(fileName, ".rgb");
            if (File.Exists(rgbPath))
            {
                RGBFile.Read(rgbPath, design);
            }
            else
            {
                System.Console.WriteLine("No rgb file available for this design.");
                System.Console.WriteLine("Generating temporary palette...");
                // With no .rgb file, block i gets PES palette colour i+1.
                for (int i = 0; i < design.Blocks.Count; i++)
                    design.Blocks.ElementAt(i).Color = PESColors.IndexToColor(i + 1);
            }            

            return design;
        }
    }
}
