/*
 * Collects received bytes in a growing list: a caller appends each chunk, finds a delimiter with
 * IndexOf, copies a frame out with SubByteBuffer, then deletes it with Delete.
 */
using System.Collections.Generic;

namespace CCI_Library
{
    /// <summary>
    /// A growable run of bytes, for collecting received data until a frame is complete.
    /// </summary>
    public class ByteBuffer
    {
        private readonly List<byte> myBytes = new List<byte>();

        public void Append(byte[] data, int count)
        {
            // Takes only the first count bytes, so the unused tail of a larger receive array is
            // ignored.
            for (int i = 0; i < count; i++) myBytes.Add(data[i]);
        }

        /// <summary>
        /// Returns -1 when the byte is absent.
        /// </summary>
        public int IndexOf(byte value) { return myBytes.IndexOf(value); }

        public ByteBuffer SubByteBuffer(int start, int length)
        {
            ByteBuffer buffer = new ByteBuffer();
            buffer.myBytes.AddRange(myBytes.GetRange(start, length));
            return buffer;
        }

        public void Delete(int start, int length) { myBytes.RemoveRange(start, length); }
        public int Length() { return myBytes.Count; }
        public byte[] ToArray() { return myBytes.ToArray(); }
        public void Clear() { myBytes.Clear(); }
    }
}
