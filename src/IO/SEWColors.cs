/*
 * Maps between Color and indices into a fixed thread color table: IndexToColor looks an index up,
 * and ColorToIndex picks the table entry nearest to a color by summed RGB difference. JEFDesign
 * writes these indices per block and turns them back into colors on read, so a round trip returns
 * each color's nearest table entry.
 */
using System;
using System.Linq;
using System.Drawing;

namespace StitchEdit.IO
{
    public static class SEWColors
    {
        public static Color IndexToColor(int index)
        {
            // Only the upper bound is checked here; a negative index fails at the array access
            // with an IndexOutOfRangeException.
            if (index >= sewColors.Length)
                throw new Exception("Color " + index + " does not exist in SEW color table!");

            return sewColors[index];
        }

        public static int ColorToIndex(Color c1)
        {
            // bestDiff is reused for the current candidate's difference, while the best entry's
            // difference is recomputed from bestColorIndex on each pass.
            int bestDiff = 0;     // Difference from color1
            int bestColorIndex = 1;  // Index in sewColors[]
            // First item in colors[] is an inversion code, so start with the second item
            for (int i = 2; i < sewColors.Length; i++)
            {
                Color c2 = sewColors[i];
                bestDiff = ColorDiff(c1, c2);
                // Strict less-than keeps the lower index on ties, and because the search starts
                // from entry 1, the result is never 0.
                if (bestDiff < ColorDiff(c1, sewColors[bestColorIndex]))
                {
                    bestColorIndex = i;
                }
            }
            return bestColorIndex;
        }

        private static int ColorDiff(Color c1, Color c2)
        {
            // Manhattan distance over R, G and B, ignoring alpha, ranging from 0 to 765; e.g.
            // (10,20,30) against (0,0,0) gives 60.
            int diff = 0;
            diff += Math.Abs(c1.R - c2.R);
            diff += Math.Abs(c1.G - c2.G);
            diff += Math.Abs(c1.B - c2.B);
            return diff;
        }

        /// <summary>
        /// An entry's position is its index in files, so reordering or inserting entries changes
        /// the meaning of stored indices.
        /// </summary>
        private static Color[] sewColors = {Color.FromArgb(0,0,0),
	Color.FromArgb(0,0,0),
	Color.FromArgb(255,255,255),
	Color.FromArgb(255,255,23),
	Color.FromArgb(255,102,0),
	Color.FromArgb(47,89,51),
	Color.FromArgb(35,115,54),
	Color.FromArgb(101,194,200),
	Color.FromArgb(171,90,150),
	Color.FromArgb(246,105,160),
	Color.FromArgb(255,0,0),
	Color.FromArgb(177,112,78),
	Color.FromArgb(11,47,132),
	Color.FromArgb(228,195,93),
	Color.FromArgb(72,26,5),
	Color.FromArgb(172,156,199),
	Color.FromArgb(252,242,148),
	Color.FromArgb(249,153,183),
	Color.FromArgb(250,179,129),
	Color.FromArgb(201,164,128),
	Color.FromArgb(151,5,51),
	Color.FromArgb(160,184,204),
	Color.FromArgb(127,194,28),
	Color.FromArgb(229,229,229),
	Color.FromArgb(136,155,155),
	Color.FromArgb(152,214,189),
	Color.FromArgb(178,225,227),
	Color.FromArgb(54,139,160),
	Color.FromArgb(79,131,171),
	Color.FromArgb(56,106,145),
	Color.FromArgb(7,22,80),
	Color.FromArgb(249,153,162),
	Color.FromArgb(249,103,107),
	Color.FromArgb(227,49,31),
	Color.FromArgb(226,161,136),
	Color.FromArgb(181,148,116),
	Color.FromArgb(228,207,153),
	Color.FromArgb(255,203,0),
	Color.FromArgb(225,173,212),
	Color.FromArgb(195,0,126),
	Color.FromArgb(128,0,75),
	Color.FromArgb(84,5,113),
	Color.FromArgb(177,5,37),
	Color.FromArgb(202,224,192),
	Color.FromArgb(137,152,86),
	Color.FromArgb(92,148,26),
	Color.FromArgb(0,49,20),
	Color.FromArgb(93,174,148),
	Color.FromArgb(76,191,143),
	Color.FromArgb(0,119,114),
	Color.FromArgb(89,91,97),
	Color.FromArgb(255,255,242),
	Color.FromArgb(177,88,24),
	Color.FromArgb(203,138,7),
	Color.FromArgb(152,108,128),
	Color.FromArgb(152,105,45),
	Color.FromArgb(77,52,25),
	Color.FromArgb(76,51,11),
	Color.FromArgb(51,32,10),
	Color.FromArgb(82,58,151),
	Color.FromArgb(13,33,126),
	Color.FromArgb(30,119,172),
	Color.FromArgb(178,221,83),
	Color.FromArgb(243,54,137),
	Color.FromArgb(222,100,158),
	Color.FromArgb(152,65,97),
	Color.FromArgb(76,86,18),
	Color.FromArgb(76,136,31),
	Color.FromArgb(228,222,121),
	Color.FromArgb(203,138,26),
	Color.FromArgb(203,162,28),
	Color.FromArgb(255,152,5),
	Color.FromArgb(252,178,87),
	Color.FromArgb(255,229,5),
	Color.FromArgb(240,51,31),
	Color.FromArgb(26,132,45),
	Color.FromArgb(56,108,174),
	Color.FromArgb(227,196,180),
	Color.FromArgb(227,172,129)};
    }
}
