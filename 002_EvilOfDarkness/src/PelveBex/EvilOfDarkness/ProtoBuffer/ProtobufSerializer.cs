/*
 * Turns an object into protobuf-net bytes through an in-memory stream, and turns bytes back into
 * an object. Deserializing catches every exception and returns default(T) instead.
 */
using System;
using System.IO;

namespace PelveBex.EvilOfDarkness.ProtoBuffer
{
    public class ProtobufSerializer
    {
        public static byte[] Serialize<T>(T t)
        {
            using (var memory = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(memory, t);
                return memory.ToArray();
            }
        }

        public static T Deserialize<T>(byte[] bytes)
        {
            try
            {
                using (MemoryStream memory = new MemoryStream(bytes))
                {
                    return ProtoBuf.Serializer.Deserialize<T>(memory);
                }
            }
            catch (Exception)
            {
                // Null or malformed bytes therefore give null for reference types and zero values
                // for value types, with no exception.
                return default(T);
            }
        }
    }
}
