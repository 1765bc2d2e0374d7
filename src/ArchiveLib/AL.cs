/*
 * Unpacks a compressed byte array in memory through a native library called by P/Invoke.
 * Decompress creates a decompressor, wraps the input bytes and an empty output in native memory
 * storage objects, and runs the decompression. On success it opens the output, asks for its size,
 * seeks to its start and copies the whole buffer into a new managed array.
 */
using System;
using System.Runtime.InteropServices;

namespace StitchEdit.ArchiveLib
{
	public static class AL
	{
		[DllImport("al21fvb.dll")]
		public static extern IntPtr newALGlDecompressor(short level);
		[DllImport("al21fvb.dll")]
		public static extern IntPtr newALWinMemory(String BufferName, byte[] UserBuffer, int UserBufferSize);
		[DllImport("al21fvb.dll")]
		public static extern int ALDecompress(IntPtr hDecomp, IntPtr hInput, IntPtr hOutput, int iLength);
		[DllImport("al21fvb.dll")]
		public static extern int ALMemoryBaseGetBufferSize(IntPtr hBuffer);
		[DllImport("al21fvb.dll")]
		public static extern int ALStorageReadBuffer(IntPtr hBuffer, byte[] outBuffer, int length);
		[DllImport("al21fvb.dll")]
		public static extern void deleteALStorage(IntPtr hBuffer);
		[DllImport("al21fvb.dll")]
		public static extern int ALStorageSeek(IntPtr hBuffer, int position);
		[DllImport("al21fvb.dll")]
		public static extern int ALStorageIsOpen(IntPtr hBuffer);
		[DllImport("al21fvb.dll")]
		public static extern void ALStorageOpen(IntPtr hBuffer);

		#region Simple Methods
		/// <summary>
		/// Returns null, not an empty array, when ALDecompress gives a nonzero result, so callers
		/// must check for null. The handles start as IntPtr.Zero so that the finally block frees
		/// only the storages that were actually created.
		/// </summary>
		public static byte[] Decompress(byte[] compressedData)
		{
			int inputSize = 0;
			IntPtr decompressor = IntPtr.Zero;
			IntPtr input = IntPtr.Zero;
			IntPtr output = IntPtr.Zero;

			int alReturn = 0;
			int outputSize = 0;
			byte[] outputBuffer = null;

			try
			{
				inputSize = compressedData.Length;

				decompressor = newALGlDecompressor(4);
				input = newALWinMemory("Section1", compressedData, inputSize);
				// The output storage gets no user buffer and a size of 0. Its size is read back
				// from the native side after decompression.
				output = newALWinMemory("Output", null, 0);

				alReturn = ALDecompress(decompressor, input, output, inputSize);

				if (alReturn == 0)
				{
					if (ALStorageIsOpen(output) == 0)
					{
						ALStorageOpen(output);
					}

					outputSize = ALMemoryBaseGetBufferSize(output);
					outputBuffer = new byte[outputSize];
					// The read starts at position 0 so that the copy begins at the first
					// decompressed byte.
					ALStorageSeek(output, 0);
					ALStorageReadBuffer(output, outputBuffer, outputSize);
				}
			}
			finally
			{
				if (input != IntPtr.Zero) { deleteALStorage(input); }
				if (output != IntPtr.Zero) { deleteALStorage(output); }
			}
			return outputBuffer;
		}
		#endregion

		
		
	}
}
