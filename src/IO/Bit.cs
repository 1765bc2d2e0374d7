namespace StitchEdit.IO
{
	class Bit
	{
		//0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80
		public static int GetBit(int val, int pos)
        {
            // Returns 0 or 1; GetBit(10, 1) is 1.
            int bit = (val >> pos) & 1;
            return bit;
        }

		//Sets pos bit of the value to 1
		//Does not preserve other bits of its input value
		public static int SetBit(int pos)
		{
			//input the index of the bit to set in a byte
			int data = (int)(1 << pos);

			// For example, SetBit(3) returns 8.
			return data;
		}
	}

}
