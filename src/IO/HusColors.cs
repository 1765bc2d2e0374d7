/*
 * Maps a palette index to a fixed RGB color taken from a 29-entry table. An index past the end of
 * the table gives black instead of throwing an exception.
 */
using System.Drawing;

namespace StitchEdit.IO
{
    public static class HUSColors
    {
        /// <summary>
        /// For example, index 29 or higher returns black, the same color as index 0, so the caller
        /// cannot tell an unknown index from a real black entry.
        /// </summary>
        public static System.Drawing.Color indexToRGB(int index)
        {
            if (index >= husColors.Length)
            {
                return Color.FromArgb(0, 0, 0);
            }
            else
            {
                return husColors[index];
            }
        }
        
        /// <summary>
        /// The position of each entry in the array is the index that callers pass to indexToRGB.
        /// Reordering the entries changes every color that is looked up.
        /// </summary>
        private static readonly Color[] husColors =
        {
            Color.FromArgb(0, 0, 0),
            Color.FromArgb(0, 0, 231),
            Color.FromArgb(0, 198, 0),
            Color.FromArgb(255, 0, 0),
            Color.FromArgb(132, 0, 132),
            Color.FromArgb(255, 255, 0),
            Color.FromArgb(132, 132, 132),
            Color.FromArgb(132, 132, 231),
            Color.FromArgb(0, 255, 132),
            Color.FromArgb(255, 123, 49),
            Color.FromArgb(255, 140, 165),
            Color.FromArgb(132, 82, 0),
            Color.FromArgb(255, 255, 255),
            Color.FromArgb(0, 0, 132),
            Color.FromArgb(0, 132, 0),
            Color.FromArgb(123, 0, 0),
            Color.FromArgb(255, 99, 132),
            Color.FromArgb(82, 41, 82),
            Color.FromArgb(255, 0, 255),
            Color.FromArgb(255, 222, 0),
            Color.FromArgb(255, 255, 156),
            Color.FromArgb(82, 82, 82),
            Color.FromArgb(214, 214, 214),
            Color.FromArgb(255, 82, 8),
            Color.FromArgb(255, 156, 90),
            Color.FromArgb(255, 82, 181),
            Color.FromArgb(255, 198, 222),
            Color.FromArgb(82, 49, 0),
            Color.FromArgb(181, 165, 132)
        };
    }
}
