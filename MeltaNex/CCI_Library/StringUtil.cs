/*
 * Converts between SIMPL+ strings and byte arrays one char per byte, and formats bytes as spaced
 * hex.
 */
using System.Text;

namespace CCI_Library
{
    /// <summary>
    /// SIMPL+ strings carry bytes, one char a byte.
    /// </summary>
    public class StringUtil
    {
        public static byte[] toByteArray(string text)
        {
            byte[] bytes = new byte[text.Length];
            // The cast keeps only the low 8 bits, so a char above 0xFF, such as U+0100, becomes
            // 0x00.
            for (int i = 0; i < text.Length; i++) bytes[i] = (byte)text[i];
            return bytes;
        }

        public static string toString(byte[] data) { return toString(data, data.Length); }

        public static string toString(byte[] data, int count)
        {
            StringBuilder text = new StringBuilder(count);
            for (int i = 0; i < count; i++) text.Append((char)data[i]);
            return text.ToString();
        }

        /// <summary>
        /// For example {0x02, 0x88} gives "02 88".
        /// </summary>
        public static string toHexString(byte[] data, int count)
        {
            StringBuilder text = new StringBuilder();
            // A space goes before every byte except the first, so no trailing space is left.
            for (int i = 0; i < count; i++) text.Append(i == 0 ? "" : " ").Append(data[i].ToString("X2"));
            return text.ToString();
        }
    }
}
