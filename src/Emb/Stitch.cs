/*
 * Holds one stitch point as mutable integer X and Y coordinates plus a jump flag; the shorter
 * constructors leave the flag false, and the default one starts at the origin.
 */
namespace StitchEdit.Emb
{
    /// <summary>
    /// Represents a stitch in an embroidery pattern
    /// </summary>
    public class Stitch
    {
        int x;
        int y;

        bool jump;

        public Stitch()
        {
            x = 0;
            y = 0;

            jump = false;
        }

        public Stitch(int inputX, int inputY)
        {
            x = inputX;
            y = inputY;

            jump = false;
        }

        /// <summary>
        /// Block.AddStitch and Block.Copy both call this, so a copied block gets new Stitch objects
        /// rather than sharing them.
        /// </summary>
        public Stitch(int inputX, int inputY, bool inputJ)
        {
            x = inputX;
            y = inputY;

            jump = inputJ;
        }

        public int X
        {
            get { return x; }
            set { x = value; }
        }

        public int Y
        {
            get { return y; }
            set { y = value; }
        }

        public bool Jump
        {
            get { return jump; }
            set { jump = value; }
        }
    }
}
