/*
 * A struct that wraps one unsigned 32-bit value under the name size_t.
 */
namespace FFmpeg.AutoGen
{
    public struct size_t
    {
        public uint value;
    }
}
