/*
 * Shared helpers for the encryption code. It provides factories for AES and SHA hashes, string
 * reading and writing with a 4-byte length prefix and padding to a 4-byte boundary, and reading
 * and writing of integers on a Stream in BitConverter's machine byte order. It also builds cipher
 * transforms from one or two integer keys and gives strict XmlReader navigation. The XML helpers
 * throw InvalidOperationException, with no message, on any unexpected node. They are meant to be
 * called in sequence: MoveToStartElement on an element, then ParseAttributes, which returns the
 * reader to that element, then MoveToEndElement.
 */
using System;
using System.IO;
using System.Linq;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Infragistics.Documents.Core.MsoCrypto
{
    internal static class CryptoUtilities
    {
        public static Aes CreateAes()
        {
            return Aes.Create();
        }

        /// <summary>
        /// Each of the three SHA-2 names gets a CryptoServiceProvider class. Any other name goes
        /// through HashAlgorithm.Create, which returns null for a name it does not recognise, so
        /// callers passing other names must check for null.
        /// </summary>
        public static HashAlgorithm CreateHashAlgorithm(string name)
        {
            switch (name)
            {
                case "SHA256":
                    return new SHA256CryptoServiceProvider();

                case "SHA384":
                    return new SHA384CryptoServiceProvider();

                case "SHA512":
                    return new SHA512CryptoServiceProvider();

                default:
                    return HashAlgorithm.Create(name);
            }
        }

        public static SHA1 CreateSHA1()
        {
            return SHA1.Create();
        }

        /// <summary>
        /// Overwrites every element of the array in place. An empty array is left unchanged.
        /// </summary>
        public static void SetAll<T>(this T[] arr, T value)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = value;
            }
        }

        public static string ToBase64String(byte[] data)
        {
            return Convert.ToBase64String(data, Base64FormattingOptions.None);
        }

        /// <summary>
        /// Reads a UTF-16 string whose uint prefix counts bytes, not characters, then skips pad
        /// bytes until that count is a multiple of 4. For example, a size of 6 reads 6 bytes and
        /// skips 2. A size of 0 returns an empty string, whereas ReadUTF8LpP4 returns null.
        /// </summary>
        public static string ReadUnicodeLpP4(BinaryReader reader)
        {
            uint size = reader.ReadUInt32();
            byte[] array = reader.ReadBytes((int)size);

            // Padding is counted from the data length alone, because the 4-byte prefix is already
            // aligned.
            while (size % 4 != 0)
            {
                reader.ReadByte();
                size++;
            }

            return Encoding.Unicode.GetString(array, 0, array.Length);
        }

        // Write string: 4 byte Length + Byte Array (UTF-16), padded to 4 byte boundary
        public static void WriteUnicodeLpP4(string value, BinaryWriter writer)
        {
            byte[] array = Encoding.Unicode.GetBytes(value);

            writer.Write((uint)array.Length);
            writer.Write(array);

            // For example, 10 bytes of text get 2 zero bytes, and 8 bytes get none.
            for (int i = array.Length; i % 4 != 0; i++)
            {
                writer.Write((byte)0);
            }
        }

        // Read a LpP4 from the BinaryReader: 4 byte Length + Byte Array (UTF8),
        // padded to 4 byte boundary
        public static string ReadUTF8LpP4(BinaryReader reader)
        {
            uint size = reader.ReadUInt32();

            // A zero length reads as null, matching the null and empty cases in WriteUTF8LpP4.
            if (size == 0)
                return null;

            byte[] array = reader.ReadBytes((int)size);

            // For example, a size of 5 skips 3 bytes so that the next field starts on a multiple
            // of 4.
            while (size % 4 != 0)
            {
                reader.ReadByte();
                size++;
            }

            return Encoding.UTF8.GetString(array);
        }

        // Write string: 4 byte Length + Byte Array (UTF8), padded to 4 byte boundary
        public static void WriteUTF8LpP4(string value, BinaryWriter writer)
        {
            // Null and empty are both written as a length of 0 with no bytes after it, and read
            // back as null. A length of 4 is a string of 4 bytes.
            if (value == null)
            {
                writer.Write((uint)0);
                return;
            }

            if (value.Length == 0)
            {
                writer.Write((uint)0);
                return;
            }

            // The prefix holds the UTF-8 byte count, which can exceed the character count. For
            // example, "é" is 2 bytes and is followed by 2 pad bytes.
            byte[] array = Encoding.UTF8.GetBytes(value);

            writer.Write((uint)array.Length);
            writer.Write(array);

            for (int i = array.Length; i % 4 != 0; i++)
            {
                writer.Write((byte)0);
            }
        }

        /// <summary>
        /// Both this and the Int16/Int32/Int64 writers below use BitConverter, so they follow the
        /// machine's byte order, and the readers must use the same order.
        /// </summary>
        public static void WriteUInt16(this Stream stream, ushort value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 2);
        }

        public static void WriteUInt32(this Stream stream, uint value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        /// <summary>
        /// Makes a single Read call and throws unless that one call returns exactly bytesToRead
        /// bytes. A short read fails rather than being retried.
        /// </summary>
        public static byte[] ReadBytes(Stream stream, int bytesToRead)
        {
            byte[] buffer = new byte[bytesToRead];

            if (stream.Read(buffer, 0, buffer.Length) != bytesToRead)
                throw new InvalidOperationException("Not enough stream data");

            return buffer;
        }

        public static short ReadInt16(this Stream stream)
        {
            return BitConverter.ToInt16(ReadBytes(stream, 2), 0);
        }

        public static int ReadInt32(this Stream stream)
        {
            return BitConverter.ToInt32(ReadBytes(stream, 4), 0);
        }

        public static long ReadInt64(this Stream stream)
        {
            return BitConverter.ToInt64(ReadBytes(stream, 8), 0);
        }

        public static void WriteInt16(this Stream stream, short value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 2);
        }

        public static void WriteInt32(this Stream stream, int value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        public static void WriteInt64(this Stream stream, long value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 8);
        }

        /// <summary>
        /// Rounds up to the next multiple of round: RoundUp(10, 4) = 13 / 4 * 4 = 12, and
        /// RoundUp(12, 4) stays 12. A round of 0 returns 0 instead of dividing by zero.
        /// </summary>
        public static int RoundUp(int value, int round)
        {
            if (round == 0)
                return round;

            return (value + round - 1) / round * round;
        }

        public static byte[] CloneToFit(this byte[] input, int size)
        {
            return CloneToFit(input, size, 0x36);
        }

        /// <summary>
        /// Copies as much of the input as fits. If the input is longer than size it is cut off and
        /// the loop does not run; if shorter, positions from input.Length up to size get pad. For
        /// example, a 3-byte input with size 5 sets bytes 3 and 4 to pad.
        /// </summary>
        public static byte[] CloneToFit(this byte[] input, int size, byte pad)
        {
            byte[] output = new byte[size];
            Buffer.BlockCopy(input, 0, output, 0, Math.Min(input.Length, output.Length));

            for (int i = input.Length; i < output.Length; i++)
                output[i] = pad;

            return output;
        }

        /// <summary>
        /// When key2 is 0 the key is just the 4 bytes of key1. Otherwise it is 8 bytes with key2
        /// first and key1 second; for example, key1 = 1 and key2 = 2 on a little-endian machine
        /// give 02 00 00 00 01 00 00 00.
        /// </summary>
        public static ICryptoTransform GetCryptoTransform(this ICipherProvider cipher, int key1, int key2, bool isEncryption)
        {
            if (key2 == 0)
                return cipher.GetCryptoTransform(BitConverter.GetBytes(key1), isEncryption);

            byte[] blockKey = new byte[8];
            Buffer.BlockCopy(BitConverter.GetBytes(key2), 0, blockKey, 0, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(key1), 0, blockKey, 4, 4);

            return cipher.GetCryptoTransform(blockKey, isEncryption);
        }

        public static ICryptoTransform GetEncryptor(this ICipherProvider cipher, int key1, int key2)
        {
            return cipher.GetCryptoTransform(key1, key2, true);
        }

        public static ICryptoTransform GetEncryptor(this ICipherProvider cipher, byte[] blockKey)
        {
            return cipher.GetCryptoTransform(blockKey, true);
        }

        public static ICryptoTransform GetDecryptor(this ICipherProvider cipher, int key1, int key2)
        {
            return cipher.GetCryptoTransform(key1, key2, false);
        }

        public static ICryptoTransform GetDecryptor(this ICipherProvider cipher, byte[] blockKey)
        {
            return cipher.GetCryptoTransform(blockKey, false);
        }

        /// <summary>
        /// Passes the same buffer and offset as both input and output, so the data is replaced
        /// where it lies. A zero count returns without calling the transform. The method throws if
        /// the transform hands back fewer bytes than it was given.
        /// </summary>
        public static void TransformInPlace(this ICryptoTransform transform, byte[] buffer, int offset, int count)
        {
            if (count == 0)
                return;

            int transformed = transform.TransformBlock(buffer, offset, count, buffer, offset);

            if (count != transformed)
                throw new InvalidOperationException();
        }

        /// <summary>
        /// Checks the lengths first, then stops at the first differing byte. A null argument throws
        /// rather than comparing as unequal.
        /// </summary>
        public static bool EqualBytes(this byte[] arr1, byte[] arr2)
        {
            if (arr1.Length != arr2.Length)
                return false;

            for (int i = 0; i < arr1.Length; i++)
            {
                if (arr1[i] != arr2[i])
                    return false;
            }

            return true;
        }

        internal static void CheckNode(this XmlReader reader, string namespaceUri, string localName)
        {
            if (reader.LocalName != localName)
                throw new InvalidOperationException();

            if (reader.NamespaceURI != namespaceUri)
                throw new InvalidOperationException();
        }

        /// <summary>
        /// MoveToContent after Read skips comments, whitespace and processing instructions. The
        /// method throws at the end of input, or if the next content is text or an end tag.
        /// </summary>
        internal static void MoveToStartElement(this XmlReader reader)
        {
            MoveToNextContent(reader);

            if (reader.NodeType != XmlNodeType.Element)
                throw new InvalidOperationException();
        }

        internal static void MoveToNextContent(this XmlReader reader)
        {
            if (!reader.Read())
                throw new InvalidOperationException();

            reader.MoveToContent();
        }

        internal static void MoveToStartElement(this XmlReader reader, string namespaceUri, string localName)
        {
            MoveToStartElement(reader);
            CheckNode(reader, namespaceUri, localName);
        }

        /// <summary>
        /// The reader must be on the start element. An empty element such as &lt;a/&gt; has no end
        /// node, so the method returns without reading. Otherwise the very next content must be the
        /// end tag, which means any child content makes it throw.
        /// </summary>
        internal static void MoveToEndElement(this XmlReader reader)
        {
            if (reader.IsEmptyElement)
                return;

            MoveToNextContent(reader);

            if (reader.NodeType != XmlNodeType.EndElement)
                throw new InvalidOperationException();
        }

        /// <summary>
        /// Every attribute except namespace declarations must name an XmlNameToken member, sit in
        /// no namespace, and be accepted by action returning true. The counted total must equal
        /// attributeMax exactly, so one missing attribute makes it throw. The method ends on the
        /// element node so that the caller can go on navigating from there.
        /// </summary>
        internal static void ParseAttributes(this XmlReader reader, int attributeMax, Func<XmlNameToken, string, bool> action)
        {
            int attributeCount = 0;

            if (reader.MoveToFirstAttribute() == true)
            {
                do
                {
                    if (IsXmlnsAttribute(reader))
                    {
                        // Inside a do-while, continue jumps to the loop condition, so the
                        // declaration is skipped without being counted.
                        continue;
                    }

                    XmlNameToken name;

                    if (!Enum.TryParse(reader.LocalName, out name))
                        throw new InvalidOperationException();

                    if (reader.NamespaceURI.Length != 0)
                        throw new InvalidOperationException();

                    if (!action(name, reader.Value))
                        throw new InvalidOperationException();

                    attributeCount++;
                }
                while (reader.MoveToNextAttribute() == true);
            }

            // For example, attributeMax 3 with two attributes present throws, while attributeMax 0
            // on an element with only xmlns declarations passes.
            if (attributeCount != attributeMax)
                throw new InvalidOperationException();

            reader.MoveToElement();
        }

        /// <summary>
        /// Matches both prefixed declarations (xmlns:x) and the default xmlns attribute. It returns
        /// false whenever the reader is not on an attribute.
        /// </summary>
        internal static bool IsXmlnsAttribute(this XmlReader reader)
        {
            if (reader.NodeType != XmlNodeType.Attribute)
            {
                return false;
            }
            if (reader.Prefix == "xmlns")
            {
                return true;
            }
            if (reader.Prefix.Length == 0 && reader.LocalName == "xmlns")
            {
                return true;
            }
            return false;
        }

    }
}
