using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using StitchEdit.Emb;

namespace StitchEdit.IO
{
    public static class SEWDesign
	{
		public static void Write(String fileName, EmbDesign inputDesign)
		{
			//sew supports a maximum of only 12 colors
			if(inputDesign.Blocks.Count > 12)
			{
				throw new Exception("Unable to save as .sew file.\nDesign has more than 12 color blocks.");
			}

			// The 12-block check runs before File.Open, so a rejected design leaves any existing
			// file untouched.
			BinaryWriter binWriter = new BinaryWriter(File.Open(fileName, FileMode.Create));

			// Flipping and splitting work on a copy, so the caller's design is not changed.
			EmbDesign design = inputDesign.Copy();
			EmbUtil.FlipVert(design);
			// Each move is written as one signed byte per axis, and -128 marks a control pair, so
			// every move must fit that range.
			EmbUtil.SplitStitches(design, 126);

			//Writing the color count as a 16 bit value
			binWriter.Write((UInt16)design.Blocks.Count);

			//Color indexes
			int index;
			for(int i = 0; i < 24; i++)
			{
				if(i < design.Blocks.Count)
				{
					index = SEWColors.ColorToIndex(design.Blocks[i].Color);
					binWriter.Write((UInt16)index);
				}
				else
				{
					binWriter.Write((UInt16)0);
				}
			}

			//Color lengths
			int blockLength;
			for (int i = 0; i < 12; i++)
			{
				if (i < design.Blocks.Count)
				{
					// Each jump also writes a -128,2 control pair, so it counts as an extra
					// record.
					blockLength = design.Blocks[i].Stitches.Count + design.Blocks[i].JumpCount;
					binWriter.Write((UInt16)blockLength);
				}
				else
				{
					binWriter.Write((UInt16)0);
				}
			}
			

			//First 192 bytes of actual Sewing file
			binWriter.Write((byte)6);
			// The header takes 74 bytes. Previews start at the fixed offsets 74, 1084 and 6102,
			// and stitches start at 7544, where Read seeks.
			binWriter.Write((byte)32);

			byte[] theImage = ToSEWImage(design, 6, 32, -1);
			binWriter.Write(theImage);

			for (int i = 0; i < design.Blocks.Count; i++)
			{
				binWriter.Write((byte)3);
				binWriter.Write((byte)22);
				theImage = ToSEWImage(design, 3, 22, i);
				binWriter.Write(theImage);
			}

			// With the 12-block cap this is never negative: 74 + 194 + 12 × 68 is exactly 1084.
			int toWrite = 1084 - (int)binWriter.BaseStream.Position;
			for (int i = 0; i < toWrite; i++)
			{
				binWriter.Write((byte)0);
			}

			binWriter.Write((byte)8);
			binWriter.Write((byte)48);

			theImage = ToSEWImage(design, 8, 48, -1);
			binWriter.Write(theImage);
			for (int i = 0; i < design.Blocks.Count; i++)
			{
				binWriter.Write((byte)8);
				binWriter.Write((byte)48);
				theImage = ToSEWImage(design, 8, 48, i);
				binWriter.Write(theImage);
			}

			// Likewise 1084 + 386 + 12 × 386 is exactly 6102.
			toWrite = 6102 - (int)binWriter.BaseStream.Position;
			for (int i = 0; i < toWrite; i++)
			{
				binWriter.Write((byte)0);
			}

			binWriter.Write((byte)11);
			binWriter.Write((byte)88);

			theImage = ToSEWImage(design, 11, 88, -1);
			binWriter.Write(theImage);

			toWrite = 7544 - (int)binWriter.BaseStream.Position;
			for (int i = 0; i < toWrite; i++)
			{
				binWriter.Write((byte)0);
			}
			//End of image data
			//Beginning of stitch data

			int relX = design.GetStitchAt(0).X;
			int relY = design.GetStitchAt(0).Y;
			// isJump only flags the first stitch of the design. That stitch sets the starting
			// point and is not written; every later move is relative to the previous stitch.
			bool isJump = true;
			sbyte x = 0;
			sbyte y = 0;

			for (int i = 0; i < design.Blocks.Count; i++)
			{
				Block b = design.Blocks[i];
				foreach (Stitch s in b.Stitches)
				{

					//The first stitch is the starting position and is not written
					if (isJump)
					{
						isJump = false;
					}
					else
					{
						
						if (s.Jump)
						{
							//Handle starting a jump
							//Write the jump and start a new trim
							binWriter.Write((sbyte)-128);
							binWriter.Write((sbyte)2);
						}
						

						//Write a normal stitch

						x = (sbyte)(s.X - relX);
						// These casts wrap silently, so a move outside the sbyte range would be
						// written as a different offset.
						y = (sbyte)(s.Y - relY);
						binWriter.Write(x);
						binWriter.Write(y);
						relX = s.X;
						relY = s.Y;
					}

				}
				if(i < design.Blocks.Count - 1)
				{


					if (x != 0 && y != 0)
					{
						//if it will start a new block on its own, there is an extra stitch written
						//Write a stitch of 0,0
						//Write a jump 
						binWriter.Write((sbyte)0);
						binWriter.Write((sbyte)0);
					}
					// -128,1 starts the next block. Read adds the 0,0 that follows as that block's
					// first stitch.
					binWriter.Write((sbyte)-128);
					binWriter.Write((sbyte)1);

					binWriter.Write((sbyte)0);
					binWriter.Write((sbyte)0);
				}

			}
			//Ending
			binWriter.Write((sbyte)-128);
			// -128,16 ends the design; Read stops there.
			binWriter.Write((sbyte)16);
			binWriter.Close();
		}

		//BytesTall will probably always be equal to 32, 88, or 48.
		//BytesWide will always be 6, 11, or 8
		public static byte[] ToSEWImage(EmbDesign d, byte bytesWide, byte bytesTall, int blockIndex)
		{
			Bitmap b;
			if (blockIndex == -1)
			{
				b = EmbGraphics.ToImageBW(d, bytesWide * 8, bytesTall);
			}
			else
			{
				b = EmbGraphics.ToImageBW(d, bytesWide * 8, bytesTall, blockIndex);
			}
			byte[] outB = new byte[bytesWide * bytesTall];

			Color p;
			for (int y = 0; y < bytesTall; y++)
			{
				for (int x = 0; x < bytesWide; x++)
				{
					byte val = 0;
					for (int k = 0; k < 8; k++)
					{
						p = b.GetPixel((x * 8 + k), y);
						// Any non-white pixel counts as set.
						if (p.ToArgb() != Color.White.ToArgb())
						{
							// The leftmost pixel goes to the highest bit: if only pixels 0 and 7
							// are non-white, the byte is 0x81.
							val |= (byte)(Bit.SetBit(Math.Abs(k - 7)));
						}
					}
					outB[y * bytesWide + x] = val;
				}
			}
			b.Dispose();
			return outB;
		}

        public static StitchEdit.Emb.EmbDesign Read(String fileName)
        {
            BinaryReader binReader = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read));
   
			int data1 = 0;
			int data2 = 0;
			int numColors = binReader.ReadUInt16();
            List<Color> colors = new List<Color>();
			for (int i = 0; i < numColors; i++)
			{
				data1 = binReader.ReadInt16();
				colors.Add(SEWColors.IndexToColor(data1));
			}


			binReader.BaseStream.Position = 50;

			//Stitch data
			binReader.BaseStream.Position = 7544;

			EmbDesign d = new EmbDesign();
            Block b = new Block();
			bool jump = false;
			int x = 0;
			int y = 0;
			// Coordinates restart at 0,0, so the design read back is placed relative to its first
			// stitch.
			b.AddStitch(x, y, false);
			while(true)
			{
				data1 = binReader.ReadSByte();
				data2 = binReader.ReadSByte();
				if (data1 == -128)
				{
					//Control Code Received

					if (data2 == 16)
					{
						//Trim and End Of design
						break;
					}
					else if (data2 == 1)
					{
						//Trim - starting a new block
						//Save this block, start a new one
						d.Blocks.Add(b);
						
						b = new Block();
					}
					else if (data2 == 2)
					{
						//Jump over
						jump = true;
					}
				}
				else
				{
					x += data1;
					y += data2;
					b.AddStitch(x,y,jump);
					jump = false;
				}

			}
			d.Blocks.Add(b);
            binReader.Close();

            for (int i = 0; i < d.Blocks.Count; i++)
            {
                // Block colours follow the header order, one entry per block.
                d.Blocks[i].Color = colors[i];
            }

			// Undoes the vertical flip applied when writing.
			StitchEdit.Emb.EmbUtil.FlipVert(d);

			return d;
        }

	}
}
