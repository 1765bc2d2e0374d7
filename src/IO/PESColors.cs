/*
 * Converts between PES palette indexes and Colors using one fixed table. Index to colour is a
 * direct lookup, while colour to index searches for the nearest table entry by summed channel
 * differences.
 */
using System;

using System.Drawing;

namespace StitchEdit.IO
{
    public static class PESColors
    {
        public static Color IndexToColor(int index)
        {
            // Only the upper bound is checked here.
            if (index >= pesColors.Length)
                throw new Exception("Color " + index + " does not exist in PES color table!");
            return pesColors[index];
        }

        /// <summary>
        /// The search starts with index 1 as the best match and tests indexes from 2 on, so index 0
        /// is never returned. The strict comparison keeps the lower index on a tie.
        /// </summary>
        public static int ColorToIndex(Color c1)
        {
            int diff = 0;
            int closestColor = 1;

            for (int i = 2; i < pesColors.Length; i++)
            {
                Color current = pesColors[i];
                diff = ColorDiff(c1, current);
                if (diff < ColorDiff(c1, pesColors[closestColor]))
                {
                    closestColor = i;
                }
            }

            return closestColor;
        }

        /// <summary>
        /// Sums the absolute R, G and B differences, ignoring alpha, so the result is between 0 and
        /// 765. (10, 20, 30) against (13, 18, 30) gives 3 + 2 + 0 = 5.
        /// </summary>
        private static int ColorDiff(Color c1, Color c2)
        {
            int diff = Math.Abs(c1.R - c2.R);
            diff += Math.Abs(c1.G - c2.G);
            diff += Math.Abs(c1.B - c2.B);
            return diff;
        }

        /// <summary>
        /// 65 entries, so the valid indexes are 0 to 64.
        /// </summary>
        private static Color[] pesColors =
        {
Color.FromArgb(0, 0, 0), 
Color.FromArgb(14, 31, 124), 
Color.FromArgb(10, 85, 163), 
Color.FromArgb(48, 135, 119), 
Color.FromArgb(75, 107, 175),
Color.FromArgb(237, 23, 31), 
Color.FromArgb(209, 92, 0), 
Color.FromArgb(145, 54, 151), 
Color.FromArgb(228, 154, 203), 
Color.FromArgb(145, 95, 172),
Color.FromArgb(157, 214, 125), 
Color.FromArgb(232, 169, 0), 
Color.FromArgb(254, 186, 53), 
Color.FromArgb(255, 255, 0), 
Color.FromArgb(112, 188, 31),
Color.FromArgb(186, 152, 0), 
Color.FromArgb(168, 168, 168), 
Color.FromArgb(123, 111, 0), 
Color.FromArgb(255, 255, 179), 
Color.FromArgb(79, 85, 86),
Color.FromArgb(0, 0, 0), 
Color.FromArgb(11, 61, 145), 
Color.FromArgb(119, 1, 118), 
Color.FromArgb(41, 49, 51), 
Color.FromArgb(42, 19, 1),
Color.FromArgb(246, 74, 138), 
Color.FromArgb(178, 118, 36), 
Color.FromArgb(252, 187, 196), 
Color.FromArgb(254, 55, 15), 
Color.FromArgb(240, 240, 240),
Color.FromArgb(106, 28, 138), 
Color.FromArgb(168, 221, 196), 
Color.FromArgb(37, 132, 187), 
Color.FromArgb(254, 179, 67), 
Color.FromArgb(255, 240, 141),
Color.FromArgb(208, 166, 96), 
Color.FromArgb(209, 84, 0), 
Color.FromArgb(102, 186, 73), 
Color.FromArgb(19, 74, 70), 
Color.FromArgb(135, 135, 135),
Color.FromArgb(216, 202, 198), 
Color.FromArgb(67, 86, 7), 
Color.FromArgb(254, 227, 197), 
Color.FromArgb(249, 147, 188), 
Color.FromArgb(0, 56, 34),
Color.FromArgb(178, 175, 212), 
Color.FromArgb(104, 106, 176), 
Color.FromArgb(239, 227, 185), 
Color.FromArgb(247, 56, 102), 
Color.FromArgb(181, 76, 100),
Color.FromArgb(19, 43, 26), 
Color.FromArgb(199, 1, 85), 
Color.FromArgb(254, 158, 50), 
Color.FromArgb(168, 222, 235), 
Color.FromArgb(0, 103, 26),
Color.FromArgb(78, 41, 144), 
Color.FromArgb(47, 126, 32), 
Color.FromArgb(253, 217, 222), 
Color.FromArgb(255, 217, 17), 
Color.FromArgb(9, 91, 166), 
Color.FromArgb(240, 249, 112), 
Color.FromArgb(227, 243, 91), 
Color.FromArgb(255, 200, 100), 
Color.FromArgb(255, 200, 150), 
Color.FromArgb(255, 200, 200) 
        };
    }
}
