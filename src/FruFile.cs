using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Intel.SSR.Formats.Fru
{
    /// <summary>FRU content in the IPMI FRU format, from address 0 with the 8-byte common header first.</summary>
    public class FruFile
    {
        private const string BcdPlusChars = "0123456789 -.";
        private static readonly string[] boardFieldNames =
            { "Board Manufacturer", "Board Product Name", "Board Serial Number", "Board Part Number", "FRU File ID" };
        private byte[] content;

        /// <summary>Load FRU content.</summary>
        /// <param name="content">FRU content from address 0.</param>
        public void Load(byte[] content)
        {
            this.content = content;
        }

        /// <summary>Read Board Info Area.</summary>
        /// <returns>Content of  Board Info Area section.</returns>
        public List<FruRetType> ReadBoarInfoArea()
        {
            // Byte 3 of the common header is the Board Info Area offset in 8-byte units.
            if (content[3] == 0x00 || content[3] == 0xff)
                throw new FruEmptyExcpetion(
                    string.Format("'Board Info Area' section is not valid in FRU content! read byte: {0:x2}", content[3]));
            int pos = content[3]*8;

            // Area bytes 3..5: manufacturing date/time in minutes since 1996-01-01 00:00, LSB first.
            int minutes = content[pos + 3] | content[pos + 4] << 8 | content[pos + 5] << 16;
            List<FruRetType> entries = new List<FruRetType>();
            entries.Add(new FruRetType("Mfg Date/Time",
                new DateTime(1996, 1, 1).AddMinutes(minutes).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)));

            // Fields from area byte 6, each behind its type/length byte, up to the end marker 0xC1.
            for (pos += 6; content[pos] != 0xc1; pos += 1 + (content[pos] & 0x3f))
            {
                int index = entries.Count - 1;
                string name = index < boardFieldNames.Length
                    ? boardFieldNames[index]
                    : "Custom Field " + (index - boardFieldNames.Length + 1);
                entries.Add(new FruRetType(name, DecodeField(content[pos] >> 6, content.AsSpan(pos + 1, content[pos] & 0x3f))));
            }
            return entries;
        }

        /// <summary>Decode a field's bytes by the type in bits 7-6 of its type/length byte.</summary>
        private static string DecodeField(int type, ReadOnlySpan<byte> data)
        {
            if (type == 3)
                return Encoding.Latin1.GetString(data);
            if (type == 0)
                return Convert.ToHexString(data);

            StringBuilder text = new StringBuilder();
            if (type == 1)
            {
                // BCD plus: two characters a byte, high nibble first.
                foreach (byte b in data)
                    text.Append(BcdPlusChars[b >> 4]).Append(BcdPlusChars[b & 0x0f]);
                return text.ToString();
            }

            // 6-bit packed ASCII: 4 characters in each 3 bytes, taken from the low bits up.
            int bits = 0, count = 0;
            foreach (byte b in data)
            {
                bits |= b << count;
                for (count += 8; count >= 6; count -= 6, bits >>= 6)
                    text.Append((char) (0x20 + (bits & 0x3f)));
            }
            return text.ToString();
        }
    }
}
