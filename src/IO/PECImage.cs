using StitchEdit.Emb;

namespace StitchEdit.IO
{
    /// <summary>
    /// PEC preview images: 48 x 38 pixels at one bit each, 6 bytes a row, bit 0 the leftmost pixel.
    /// </summary>
    public static class PECImage
    {
        /// <summary>
        /// blockIndex -1 draws the whole design, otherwise only that block.
        /// </summary>
        public static byte[] ToImage(EmbDesign d, int blockIndex)
        {
            // SEW previews hold the leftmost pixel in the highest bit, so each byte is mirrored.
            byte[] img = SEWDesign.ToSEWImage(d, 6, 38, blockIndex);
            for (int i = 0; i < img.Length; i++)
            {
                int val = 0;
                for (int k = 0; k < 8; k++)
                {
                    if (Bit.GetBit(img[i], k) == 1)
                        val |= Bit.SetBit(7 - k);
                }
                img[i] = (byte)val;
            }
            return img;
        }
    }
}
