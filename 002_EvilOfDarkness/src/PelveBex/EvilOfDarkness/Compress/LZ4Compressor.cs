/*
 * Prefixes an LZ4 block with a four-byte header holding the original length. Decompress reads that
 * length back, checks it against the payload size, and decodes into an array of exactly that size.
 */
using System;
using System.Text;

namespace PelveBex.EvilOfDarkness.Compress
{
    public static class LZ4Compressor
    {
        // An LZ4 block cannot expand to more than 255 times its compressed length.
        private const long MaximumExpansionRatio = 255;

        public static byte[] Compress(byte[] data)
        {
            var sourceSize = data.Length;
            var compressedBuffer = LZ4.LZ4Codec.Encode(data, 0, sourceSize);
            var result = new byte[compressedBuffer.Length + 4];

            Array.Copy(BitConverter.GetBytes(sourceSize), 0, result, 0, 4);
            Array.Copy(compressedBuffer, 0, result, 4, compressedBuffer.Length);

            return result;
        }

        public static byte[] Decompress(byte[] data)
        {
            var sourceSize = System.BitConverter.ToInt32(data, 0);
            // Rejects a header that is negative or larger than 255 times the payload. For example,
            // a 100-byte payload allows at most 25,500 bytes. Input shorter than 4 bytes already
            // throws in ToInt32.
            if (sourceSize < 0 || sourceSize > (data.Length - 4) * MaximumExpansionRatio)
                throw new ArgumentException("Invalid decompressed size in data header.", "data");
            var result = new byte[sourceSize];
            LZ4.LZ4Codec.Decode(data, 4, data.Length - 4, result, 0, result.Length, true);
            return result;
        }
    }
}
