// Stands in for lz4net's LZ4.LZ4Codec: a thin adapter handing on to K4os.Compression.LZ4.
using System;
using K4 = K4os.Compression.LZ4;

namespace LZ4
{
    public static class LZ4Codec
    {
        public static byte[] Encode(byte[] input, int inputOffset, int inputLength)
        {
            var buffer = new byte[K4.LZ4Codec.MaximumOutputSize(inputLength)];
            var length = K4.LZ4Codec.Encode(input, inputOffset, inputLength, buffer, 0, buffer.Length);
            if (length < 0) throw new InvalidOperationException("LZ4 encoding failed.");
            Array.Resize(ref buffer, length);
            return buffer;
        }

        public static int Decode(byte[] input, int inputOffset, int inputLength, byte[] output, int outputOffset, int outputLength, bool knownOutputLength)
        {
            var length = K4.LZ4Codec.Decode(input, inputOffset, inputLength, output, outputOffset, outputLength);
            if (length < 0 || (knownOutputLength && length != outputLength))
                throw new ArgumentException("LZ4 block is corrupted, or the output length is wrong.");
            return length;
        }
    }
}
