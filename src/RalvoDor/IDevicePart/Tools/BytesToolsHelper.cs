using System;

namespace IDevicePart.Tools
{
    /// <summary>
    /// Byte helpers shared by the gateway link (version replies) and the IOT scan (packets).
    /// </summary>
    public static class BytesToolsHelper
    {
        /// <summary>
        /// Returns the length bytes of source that start at start.
        /// </summary>
        public static byte[] MyByteTakeSpecial(byte[] source, int start, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(source, start, result, 0, length);
            return result;
        }

        /// <summary>
        /// Four version bytes as "a.b.c.d".
        /// </summary>
        public static string MyVerToString(byte[] four)
        {
            return string.Join(".", Array.ConvertAll(four, b => b.ToString()));
        }

        /// <summary>
        /// Six MAC bytes as "XX-XX-XX-XX-XX-XX", the form MainForm.GET_MGIP_MAC reads back.
        /// </summary>
        public static string MyMACToString(byte[] six)
        {
            return BitConverter.ToString(six);
        }
    }
}
