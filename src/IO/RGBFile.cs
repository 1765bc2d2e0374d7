/*
 * Stores each block's thread colour as a 4-byte record of R, G, B and a padding byte, one record
 * per block in block order. Read applies the records to an existing design's blocks, and Write
 * saves them from a design.
 */
using System;
using System.IO;
using System.Linq;

using StitchEdit.Emb;
using System.Drawing;

namespace StitchEdit.IO
{
    public static class RGBFile
    {
        public static void Read(string fileName, EmbDesign design)
        {
            BinaryReader br = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read));
            long fileLength = br.BaseStream.Length;
            int r;
            int g;
            int b;
            
            int blockNo = 0;
            for (int i = 0; i < fileLength; i += 4)
            {
                // Stops at whichever ends first, the records or the blocks: extra records are
                // ignored, and blocks past the last record keep their colours.
                if (blockNo >= design.Blocks.Count) break;
                r = br.ReadByte();
                g = br.ReadByte();
                b = br.ReadByte();
                // The padding byte is skipped; FromArgb with three values gives a fully opaque
                // colour.
                br.ReadByte();
                design.Blocks.ElementAt(blockNo).Color = Color.FromArgb(r, g, b);
                blockNo++;
            }

            br.Close();
        }

        public static void Write(string fileName, EmbDesign design)
        {
            // FileMode.Create replaces any existing file.
            BinaryWriter bw = new BinaryWriter(File.Open(fileName, FileMode.Create));

            byte padding = 0;
            foreach (Block b in design.Blocks)
            {
                // Color.R, G and B are bytes, so each Write call emits one byte, and padding is
                // declared as a byte for the same reason. Alpha is not saved.
                bw.Write(b.Color.R);
                bw.Write(b.Color.G);
                bw.Write(b.Color.B);
                bw.Write(padding);
            }

            bw.Close();
        }
    }
}
