/*
 * Packs and unpacks network packets in a byte buffer, and formats local timestamps for logging. A
 * Packet wraps a caller-supplied array and keeps separate write and read cursors. Every packet
 * starts with an 8-byte header: a 4-byte total length, then a 4-byte message id, both in
 * BitConverter's platform byte order. To build a packet, call SetWritePacket, append values with
 * the write methods, call writeFlush to store the final length, then take the bytes with
 * GetWriteData. To parse one, call SetReadPacket and read values in the same order they were
 * written. writeObject and readObject drive the same primitives over an object's public fields by
 * reflection.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Reflection;

using UnityEngine;

namespace EodNet
{
    public class NUtil
    {
        public static string GetTime()
        {
            DateTime d = DateTime.Now;
            // Each part is zero-padded to the width after d, so a time of 9:05:03 and 7 ms renders
            // as 09:05:03.007. The clock is local time from DateTime.Now.
            return string.Format("{0:d4}-{1:d2}-{2:d2} {3:d2}:{4:d2}:{5:d2}.{6:d3}", d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second, d.Millisecond);
        }

        public static string GetTimeKor()
        {
            DateTime d = DateTime.Now;
            // Same values and padding as GetTime, but with Korean unit markers after each part
            // instead of separators.
            return string.Format("{0:d4}년{1:d2}월{2:d2}일 {3:d2}시{4:d2}분{5:d2}초{6:d3}ms", d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second, d.Millisecond);
        }
    }


    public class Packet
    {
        /// <summary>
        /// The caller's array, written in place and never grown, so the caller must size it for the
        /// whole message.
        /// </summary>
        private byte[] mBuffer;
        /// <summary>
        /// Next offset to write. It is 8 right after SetWritePacket, and at writeFlush it equals
        /// the total packet length.
        /// </summary>
        private int mWritePos = 0;
        /// <summary>
        /// Next offset to read. SetReadPacket sets it to 8 so that reads start after the header.
        /// </summary>
        private int mReadPos = 0;
        public string str_key = "KPV";
        
        public Packet()
        {

        }



        /// <summary>
        /// Resets the write cursor and lays down the header: a length placeholder of 0 at offset 0
        /// and msgId at offset 4, leaving mWritePos at 8. A buffer shorter than 8 bytes makes
        /// writeInt throw. The real length is stored only by writeFlush.
        /// </summary>
        public void SetWritePacket(ref byte[] buffer, int msgId)
        {
            if (buffer == null)
                throw new Exception("RPacket.SetWritePacket(), buffer is null");

            mBuffer = buffer;
            mWritePos = 0;
            writeInt(0);       
            writeInt(msgId);   
        }


        /// <summary>
        /// The buffer must hold at least the 8-byte header, and reading starts after it. The header
        /// fields themselves come from GetPacketLength and GetPacketID.
        /// </summary>
        public void SetReadPacket(ref byte[] buffer)
        {
            if (buffer == null)
                throw new Exception("RPacket.SetReadPacket(), buffer is null");
            if (buffer.Length < 8)
                throw new Exception("RPacket.SetReadPacket(), buffer.Length < 8");

            mBuffer = buffer;
            mReadPos = 8;
        }


        /// <summary>
        /// Reads offset 0 directly, ignoring both cursors. On a packet being built, this is 0 until
        /// writeFlush runs.
        /// </summary>
        public int GetPacketLength()
        {
            int len = System.BitConverter.ToInt32(mBuffer, 0);
            return len;
        }


        public int GetPacketID()
        {
            int msgId = System.BitConverter.ToInt32(mBuffer, 4);
            return msgId;
        }
        

        public void Encode(byte[] data, int start, int end)
        {

        }


        public void Decode(byte[] data, int start, int end)
        {

        }


        public byte[] GetBuffer()
        {
            return mBuffer;
        }


        public int GetReadLength()
        {
            return this.mReadPos;
        }

        public int GetWriteLength()
        {
            return this.mWritePos;
        }

        /// <summary>
        /// Copies only the first mWritePos bytes, header included. For example, a header, one
        /// writeInt and writeString("abc") give 8 + 4 + 7 = 19 bytes.
        /// </summary>
        public byte[] GetWriteData()
        {
            byte[] buffer = new byte[mWritePos];
            System.Array.Copy(mBuffer, 0, buffer, 0, mWritePos);
            return buffer;
        }

        /// <summary>
        /// Returns a copy of the whole underlying buffer, not just the part read so far, by
        /// streaming mBuffer into a new array of the same length.
        /// </summary>
        public byte[] GetReadData()
        {
            byte[] buffer = new byte[mBuffer.Length];
            MemoryStream stream = new MemoryStream(mBuffer);
            stream.Read(buffer, 0, mBuffer.Length);
            
            return buffer;
        }

        /// <summary>
        /// Every write checks that the value fits between mWritePos and the end of mBuffer, and
        /// throws before copying if it does not. A failed write therefore leaves the cursor and
        /// buffer unchanged.
        /// </summary>
        private Packet writeBytes(byte[] arg)
        {
            if (mBuffer.Length < arg.Length + mWritePos)
                throw new Exception("writeBytes exception. buffer overflow ");
            System.Array.Copy(arg, 0, mBuffer, mWritePos, arg.Length);
            mWritePos = mWritePos + arg.Length;
            return this;
        }

        public Packet writeByte(byte arg)
        {
            if (mBuffer.Length < 1 + mWritePos)
                throw new Exception("writeByte exception. buffer overflow ");
            mBuffer[mWritePos] = arg;
            mWritePos = mWritePos + 1;
            return this;
        }

        public Packet writeShort(short arg)
        {
            if (mBuffer.Length < 2 + mWritePos)
                throw new Exception("writeShort exception. buffer overflow ");

            // BitConverter uses the platform byte order, and the matching read methods use it too,
            // so both ends must share that order.
            System.Array.Copy(System.BitConverter.GetBytes(arg), 0, mBuffer, mWritePos, 2);
            mWritePos = mWritePos + 2;
            return this;
        }

        public Packet writeInt(int arg)
        {
            if (mBuffer.Length < 4 + mWritePos)
                throw new Exception("writeInt exception. buffer overflow ");

            System.Array.Copy(System.BitConverter.GetBytes(arg), 0, mBuffer, mWritePos, 4);
            mWritePos = mWritePos + 4;
            return this;
        }

        public Packet writeLong(long arg)
        {
            if (mBuffer.Length < 8 + mWritePos)
                throw new Exception("writeLong exception. buffer overflow ");

            System.Array.Copy(System.BitConverter.GetBytes(arg), 0, mBuffer, mWritePos, 8);
            mWritePos = mWritePos + 8;
            return this;
        }


        public Packet writeDouble(double arg)
        {
            if (mBuffer.Length < 8 + mWritePos)
                throw new Exception("writeDouble exception. buffer overflow ");

            System.Array.Copy(System.BitConverter.GetBytes(arg), 0, mBuffer, mWritePos, 8);
            mWritePos = mWritePos + 8;
            return this;
        }


        public Packet writeFloat(float arg)
        {
            if (mBuffer.Length < 4 + mWritePos)
                throw new Exception("writeFloat exception. buffer overflow ");

            System.Array.Copy(System.BitConverter.GetBytes(arg), 0, mBuffer, mWritePos, 4);
            mWritePos = mWritePos + 4;
            return this;
        }

        /// <summary>
        /// A string is written as a 4-byte UTF-8 byte count followed by the bytes, so "abc" takes 4
        /// + 3 = 7 bytes. A null string makes Encoding.GetBytes throw; writeObject substitutes an
        /// empty string first.
        /// </summary>
        public Packet writeString(string arg)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(arg);
            writeInt(bytes.Length);
            writeBytes(bytes);
            return this;
        }

        /// <summary>
        /// A null array is written as length 0, so readBinary returns an empty array for it rather
        /// than null.
        /// </summary>
        public Packet writeBinary(ref byte[] arg)
        {
            if (arg == null)
            {
                writeInt(0);
                return this;
            }
            writeInt(arg.Length);
            writeBytes(arg);
            return this;
        }

        /// <summary>
        /// These write overloads match the writeX methods one for one and produce identical bytes,
        /// letting callers choose by argument type.
        /// </summary>
        private Packet write(byte[] arg)
        {
            if (mBuffer.Length < arg.Length + mWritePos)
                throw new Exception("writeBytes exception. buffer overflow ");
            System.Array.Copy(arg, 0, mBuffer, mWritePos, arg.Length);
            mWritePos = mWritePos + arg.Length;
            return this;
        }

        public Packet write(byte arg)
        {
            if (mBuffer.Length < 1 + mWritePos)
                throw new Exception("writeByte exception. buffer overflow ");
            mBuffer[mWritePos] = arg;
            mWritePos = mWritePos + 1;
            return this;
        }

        public Packet write(short arg)
        {
            if (mBuffer.Length < 2 + mWritePos)
                throw new Exception("writeShort exception. buffer overflow ");

            System.Array.Copy(System.BitConverter.GetBytes(arg), 0, mBuffer, mWritePos, 2);
            mWritePos = mWritePos + 2;
            return this;
        }

        public Packet write(int arg)
        {
            if (mBuffer.Length < 4 + mWritePos)
                throw new Exception("writeInt exception. buffer overflow ");

            System.Array.Copy(System.BitConverter.GetBytes(arg), 0, mBuffer, mWritePos, 4);
            mWritePos = mWritePos + 4;
            return this;
        }

        public Packet write(long arg)
        {
            if (mBuffer.Length < 8 + mWritePos)
                throw new Exception("writeLong exception. buffer overflow ");

            System.Array.Copy(System.BitConverter.GetBytes(arg), 0, mBuffer, mWritePos, 8);
            mWritePos = mWritePos + 8;
            return this;
        }


        public Packet write(double arg)
        {
            if (mBuffer.Length < 8 + mWritePos)
                throw new Exception("writeDouble exception. buffer overflow ");

            System.Array.Copy(System.BitConverter.GetBytes(arg), 0, mBuffer, mWritePos, 8);
            mWritePos = mWritePos + 8;
            return this;
        }


        public Packet write(float arg)
        {
            if (mBuffer.Length < 4 + mWritePos)
                throw new Exception("writeFloat exception. buffer overflow ");

            System.Array.Copy(System.BitConverter.GetBytes(arg), 0, mBuffer, mWritePos, 4);
            mWritePos = mWritePos + 4;
            return this;
        }

        public Packet write(string arg)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(arg);
            writeInt(bytes.Length);
            writeBytes(bytes);
            return this;
        }

        public Packet write(ref byte[] arg)
        {
            if (arg == null)
            {
                writeInt(0);
                return this;
            }
            writeInt(arg.Length);
            writeBytes(arg);
            return this;
        }


        /// <summary>
        /// Back-patches the length field at offset 0 with mWritePos, so it must run after the last
        /// write. In the 19-byte example, offset 0 then holds 19.
        /// </summary>
        public Packet writeFlush()
        {
            System.Array.Copy(System.BitConverter.GetBytes(mWritePos), 0, mBuffer, 0, 4);
            return this;
        }

        /// <summary>
        /// Reads exactly arg.Length bytes into arg. An overrun logs the buffer size, request size
        /// and cursor to the Unity console, then throws without moving mReadPos.
        /// </summary>
        public void readBytes(ref byte[] arg)
        {
            
            if (mBuffer.Length < arg.Length + mReadPos)
            {
                Debug.Log("mBuffer.Length : " + mBuffer.Length);
                Debug.Log("arg.Length : " + arg.Length);
                Debug.Log("mReadPos : " + mReadPos);
                throw new Exception("readBytes exception. buffer overflow ");
            }
            System.Array.Copy(mBuffer, mReadPos, arg, 0, arg.Length);
            mReadPos = mReadPos + arg.Length;
        }

        /// <summary>
        /// The fixed-size reads have no explicit bounds check. Reading past the buffer throws from
        /// the array index or from BitConverter, and mReadPos advances only after a successful
        /// read.
        /// </summary>
        public byte readByte()
        {
            byte ret = mBuffer[mReadPos];
            mReadPos = mReadPos + 1;
            return ret;
        }

        public short readShort()
        {
            short ret = System.BitConverter.ToInt16(mBuffer, mReadPos);
            mReadPos = mReadPos + 2;
            return ret;
        }

        public int readInt()
        {
            int ret = System.BitConverter.ToInt32(mBuffer, mReadPos);
            mReadPos = mReadPos + 4;
            return ret;
        }

        public long readLong()
        {
            long ret = System.BitConverter.ToInt64(mBuffer, mReadPos);
            mReadPos = mReadPos + 8;
            return ret;
        }

        public float readFloat()
        {
            float ret = System.BitConverter.ToSingle(mBuffer, mReadPos);
            mReadPos = mReadPos + 4;
            return ret;
        }

        public double readDouble()
        {
            double ret = System.BitConverter.ToDouble(mBuffer, mReadPos);
            mReadPos = mReadPos + 8;
            return ret;
        }

        /// <summary>
        /// Reads the 4-byte count, then that many UTF-8 bytes. A count larger than the whole buffer
        /// returns an empty string, with the cursor already past the count. A smaller count that
        /// still runs past the end throws in readBytes.
        /// </summary>
        public string readString()
        {
            int len = readInt();
            if (len > mBuffer.Length)
                return string.Empty;
            
                byte[] bytes = new byte[len];
            readBytes(ref bytes);
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Same layout as readString. A count larger than the buffer is logged to the console and
        /// returns null; a count of 0 returns an empty array.
        /// </summary>
        public byte[] readBinary()
        {
            int len = readInt();

            if (len > mBuffer.Length)
            {
                Console.WriteLine(NUtil.GetTime() + ", readBinary, len="+len);
                return null;
            }

            byte[] bytes = new byte[len];
            readBytes(ref bytes);
            return bytes;
        }

        /// <summary>
        /// Writes each public field of o in the order Type.GetFields returns them, choosing the
        /// primitive by the field type's simple name. Fields of other types, such as float, double
        /// or lists, are skipped. readObject must get an object of the same type so it visits the
        /// same fields in the same order.
        /// </summary>
        public void writeObject(ref object o)
        {
            Type type = o.GetType();
            FieldInfo[] fieldInfos = type.GetFields();

            for (int i = 0; i < fieldInfos.Length; i++)
            {
                string typeName = fieldInfos[i].FieldType.Name;

                // A null String field is written as an empty string, and a null Byte[] field as
                // length 0.
                if (typeName.Equals("Byte"))
                    writeByte((byte)fieldInfos[i].GetValue(o));
                else if (typeName.Equals("Int16"))
                    writeShort((short)fieldInfos[i].GetValue(o));
                else if (typeName.Equals("Int32"))
                    writeInt((int)fieldInfos[i].GetValue(o));
                else if (typeName.Equals("Int64"))
                    writeLong((long)fieldInfos[i].GetValue(o));
                else if (typeName.Equals("String"))
                    writeString((string)fieldInfos[i].GetValue(o) ?? string.Empty);
                else if (typeName.Equals("Byte[]"))
                {
                    byte[] bytes = (byte[])fieldInfos[i].GetValue(o);
                    writeBinary(ref bytes);
                }         
            }
        }

        /// <summary>
        /// Overwrites o's public fields in place, starting at the read cursor, with the same type
        /// filter as writeObject. Fields of unhandled types keep their current values and consume
        /// no bytes.
        /// </summary>
        public void readObject(ref object o)
        {
            Type type = o.GetType();
            FieldInfo[] fieldInfos = type.GetFields();

            for (int i = 0; i < fieldInfos.Length; i++)
            {
                string typeName = fieldInfos[i].FieldType.Name;

                if (typeName.Equals("Byte"))
                    fieldInfos[i].SetValue(o, readByte());
                else if (typeName.Equals("Int16"))
                    fieldInfos[i].SetValue(o, readShort());
                else if (typeName.Equals("Int32"))
                    fieldInfos[i].SetValue(o, readInt());
                else if (typeName.Equals("Int64"))
                    fieldInfos[i].SetValue(o, readLong());
                else if (typeName.Equals("String"))
                    fieldInfos[i].SetValue(o, readString());
                else if (typeName.Equals("Byte[]"))
                    fieldInfos[i].SetValue(o, readBinary());
            }
        }
    }
}
