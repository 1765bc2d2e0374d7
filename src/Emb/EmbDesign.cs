using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;

namespace StitchEdit.Emb
{
    /// <summary>
    /// Represents an embroidery design
    /// </summary>
    public class EmbDesign
    {
        //list of all of it's color/stitch blocks
        List<Block> blocks;

        /// <summary>
        /// A design is an ordered list of blocks, each with one colour; stitch indexes run through
        /// all blocks in order.
        /// </summary>
        public EmbDesign()
        {
            blocks = new List<Block>();
        }
        
        /// <summary>
        /// Embroidery blocks consisting of different color thread and stitches
        /// </summary>
        public List<Block> Blocks
        {
            get { return blocks; }
        }

        /// <summary>
        /// Stitch count for the pattern
        /// </summary>
        public int StitchCount
        {
            // The total is recomputed on every call by walking all blocks.
            get 
            {
                int stitches = 0;

                foreach (Block block in blocks)
                    stitches += block.Stitches.Count;

                return stitches;
            }
        }

        /// <summary>
        /// Gets the stitch at the given index
        /// </summary>
        /// <param name="index">The index of the stitch</param>
        /// <returns></returns>
        public Stitch GetStitchAt(int index)
        {            
            // i is the index of the first stitch in the current block; e.g. with block sizes 3 and
            // 5, index 4 is stitch 1 of block 1.
            int i = 0;

            foreach (Block block in blocks)
            {
                if (index < i + block.Stitches.Count)
                    return block.Stitches.ElementAt(index - i);

                i += block.Stitches.Count;
            }

            // An index that is negative or past the last stitch gives null; callers that take .X
            // on it will throw.
            return null;
        }

        /// <summary>
        /// Removes a stitch at a given index from this design.
        /// </summary>
        /// <param name="index">The index of the stitch to be removed</param>
        public void RemoveStitchAt(int index)
        {
            int i = 0;

            foreach (Block block in blocks)
            {
                if (index < i + block.Stitches.Count)
                {
                    // Removing the last stitch of a block leaves the block in place, empty.
                    block.Stitches.RemoveAt(index - i);
                    return;
                }

                i += block.Stitches.Count;
            }
        }

        /// <summary>
        /// Insert a given stitch into this design at a given index.
        /// </summary>
        /// <param name="index">The index to insert the stitch at</param>
        /// <param name="s">The stitch to insert</param>
        public void InsertStitchAt(int index, Stitch s)
        {
            int i = 0;

            foreach (Block block in blocks)
            {
                // Index equal to StitchCount matches no block, so nothing is inserted; this cannot
                // append at the end.
                if (index < i + block.Stitches.Count)
                {
                    block.Stitches.Insert(index - i, s);
                    return;
                }

                i += block.Stitches.Count;
            }
        }

        /// <summary>
        /// Gets the color of the stitch at a given index.
        /// </summary>
        /// <param name="index">The index of the stitch whose color should be fetched.</param>
        /// <returns></returns>
        public Color GetColorAt(int index)
        {
            int i = 0;

            foreach (Block block in blocks)
            {
                if(index < i + block.Stitches.Count)
                    return block.Color;

                i += block.Stitches.Count;
            }

            // Out-of-range indexes give black rather than throwing.
            return Color.Black;
        }

        /// <summary>
        /// Gets the block index that contains the stitch at the given index.
        /// </summary>
        /// <param name="sIndex">Index of the stitch</param>
        /// <returns></returns>
        public int GetBlockIndexAt(int sIndex)
        {
            int c = 0;

            for (int i = 0; i < blocks.Count; i++)
            {
                if (sIndex < c + blocks[i].Stitches.Count)
                {
                    return i;
                }
                c += blocks[i].Stitches.Count;
            }

            // Returns -1 when the index is past the end of all blocks.
            return -1;
        }

        /// <summary>
        /// Count of all the jump stitches.
        /// </summary>
        public int JumpCount
        {
            get 
            {
                int count = 0;

                foreach (Block block in blocks)
                    count += block.JumpCount;

                return count;
            }
        }

        /// <summary>
        /// The minimum X coordinate in this design.
        /// </summary>
        public int MinX
        {
            get 
            {
                // With no blocks or no stitches this stays int.MaxValue, and the matching max
                // stays int.MinValue.
                int min = int.MaxValue;
                int t;

                foreach (Block block in blocks)
                {
                    t = block.MinX;
                    if (t < min)
                        min = t;
                }

                return min;
            }
        }

        /// <summary>
        /// The minimum Y coordinate in this design.
        /// </summary>
        public int MinY
        {
            get
            {
                int min = int.MaxValue;
                int t;

                foreach (Block block in blocks)
                {
                    t = block.MinY;
                    if (t < min)
                        min = t;
                }

                return min;
            }
        }

        /// <summary>
        /// The maximum X coordinate in the design.
        /// </summary>
        public int MaxX
        {
            get
            {
                int max = int.MinValue;
                int t;

                foreach (Block block in blocks)
                {
                    t = block.MaxX;
                    if (t > max)
                        max = t;
                }

                return max;
            }
        }

        /// <summary>
        /// The maximum Y coordinate in the design.
        /// </summary>
        public int MaxY
        {
            get
            {
                int max = int.MinValue;
                int t;

                foreach (Block block in blocks)
                {
                    t = block.MaxY;
                    if (t > max)
                        max = t;
                }

                return max;
            }
        }

        /// <summary>
        /// Total width of the pattern (max x - min x)
        /// </summary>
        public int Width
        {
            // On an empty design MaxX - MinX overflows without any error and gives -1.
            get { return MaxX - MinX; }
        }

        /// <summary>
        /// Total height of the pattern (max y - min y)
        /// </summary>
        public int Height
        {
            get { return MaxY - MinY; }
        }


        /// <summary>
        /// Copies this EmbDesign into a new object.
        /// </summary>
        /// <returns></returns>
        public EmbDesign Copy()
        {
            // Deep copy: new blocks and new Stitch objects, so flipping the copy leaves the
            // original untouched.
            EmbDesign newDesign = new EmbDesign();

            foreach (Block block in blocks)
                newDesign.Blocks.Add(block.Copy());

            return newDesign;
        }
    }

    /// <summary>
    /// Represents a color/stitch block in an embroidery design.
    /// </summary>
    public class Block
    {
        Color color;
        /// <summary>
        /// The list is exposed through Stitches and can be changed directly by callers.
        /// </summary>
        List<Stitch> stitches;

        public Block()
        {
            // The parameterless constructor gives black, which readers use when a file gives no
            // colour.
            color = Color.Black;
            stitches = new List<Stitch>();
        }

        public Block(Color c)
        {
            color = c;
            stitches = new List<Stitch>();
        }

        /// <summary>
        /// Adds a stitch to the block.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="jump"></param>
        public void AddStitch(int x, int y, bool jump)
        {
            stitches.Add(new Stitch(x, y, jump));
        }

        /// <summary>
        /// Color of the block.
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// List of stitches in this block.
        /// </summary>
        public List<Stitch> Stitches
        {
            get { return stitches; }
        }

        /// <summary>
        /// The number of jump stitches in this block.
        /// </summary>
        public int JumpCount
        {
            get 
            {
                int count = 0;

                foreach (Stitch s in stitches)
                    if (s.Jump)
                        count++;

                return count;
            }
        }        

        /// <summary>
        /// The minimum X coordinate in this block.
        /// </summary>
        public int MinX
        {
            get 
            { 
                int min = int.MaxValue;

                foreach (Stitch s in stitches)
                {
                    if (s.X < min)
                        min = s.X;
                }

                // An empty block returns int.MaxValue, so it never lowers the design minimum.
                return min;
            }
        }

        /// <summary>
        /// The minimum Y coordinate in this block.
        /// </summary>
        public int MinY
        {
            get
            {
                int min = int.MaxValue;

                foreach (Stitch s in stitches)
                {
                    if (s.Y < min)
                        min = s.Y;
                }

                return min;
            }
        }

        /// <summary>
        /// The maximum X coordinate in this block.
        /// </summary>
        public int MaxX
        {
            get 
            { 
                int max = int.MinValue;

                foreach (Stitch s in stitches)
                {
                    if (s.X > max)
                        max = s.X;
                }

                return max;
            }
        }

        /// <summary>
        /// The maximum Y coordinate in this block.
        /// </summary>
        public int MaxY
        {
            get
            {
                int max = int.MinValue;

                foreach (Stitch s in stitches)
                {
                    if (s.Y > max)
                        max = s.Y;
                }

                return max;
            }
        }

        /// <summary>
        /// Copies this block into a new object.
        /// </summary>
        /// <returns></returns>
        public Block Copy()
        {
            // Stitches are copied field by field, so the copy shares no Stitch objects with this
            // block.
            Block block = new Block(color);            
            
            foreach (Stitch s in stitches)
                block.stitches.Add(new Stitch(s.X, s.Y, s.Jump));

            return block;
        }
    }
}
