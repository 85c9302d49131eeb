namespace Welvidex.Opentree.Desktop.Core
{
    using System;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>Serialisation helper methods.</summary>
    public static class SerialisationUtil
    {
        /// <summary>Deserialises an encoded envelope to a specified type.</summary>
        /// <typeparam name="TSerializableObjectType">The serializable type to be deserialised.</typeparam>
        /// <param name="encodedEnvelope">The encoded envelope.</param>
        /// <param name="decompress">If set to <c>true</c> [decompress].</param>
        /// <returns>An instance of <c>TSerializableObjectType</c> class.</returns>
        public static TSerializableObjectType Deserialise<TSerializableObjectType>(string encodedEnvelope, bool decompress = true)
        {
            if (string.IsNullOrWhiteSpace(encodedEnvelope))
            {
                throw new ArgumentNullException(nameof(encodedEnvelope));
            }

            // decompress must match the compress flag given to Serialise. Both paths expect base64
            // text.
            byte[] cleanEnvelope = decompress ? Uncompress(encodedEnvelope) : Convert.FromBase64String(encodedEnvelope);
            using (var mem = new MemoryStream())
            {
                foreach (var chr in cleanEnvelope)
                {
                    mem.WriteByte(chr);
                }

                // Rewinds after writing so the formatter reads from the first byte.
                mem.Seek(0, SeekOrigin.Begin);
                BinaryFormatter bf = new BinaryFormatter();
                // The cast throws InvalidCastException when the stored object is not a
                // TSerializableObjectType.
                return (TSerializableObjectType)bf.Deserialize(mem);
            }
        }

        /// <summary>Serialises a serializable object to a string representation.</summary>
        /// <param name="serializableObject">The serializable object to be serialised.</param>
        /// <param name="compress">If set to <c>true</c> [compress].</param>
        /// <returns>A base64 string representation of the given <c>serializableObject</c>.</returns>
        public static string Serialise(object serializableObject, bool compress = true)
        {
            if (serializableObject == null)
            {
                throw new ArgumentNullException(nameof(serializableObject));
            }

            using (var memory = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(memory, serializableObject);
                if (compress)
                {
                    // GetBuffer returns the whole internal buffer, which can be longer than the
                    // serialised data.
                    return Compress(memory.GetBuffer());
                }

                var bytes = memory.GetBuffer();
                return Convert.ToBase64String(bytes, 0, bytes.Length);
            }
        }

        /// <summary>Compresses the input.</summary>
        /// <param name="input">The input to compress.</param>
        /// <returns>A base64 string representation of the compressed object.</returns>
        public static string Compress(byte[] input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            // The output is GZip-framed and is read back only by Uncompress.
            byte[] compressedAttributes = Ionic.Zlib.GZipStream.CompressBuffer(input);
            return Convert.ToBase64String(compressedAttributes, 0, compressedAttributes.Length);
        }

        /// <summary>Uncompresses the specified input.</summary>
        /// <param name="input">The input to uncompress.</param>
        /// <returns>Expanded byte array.</returns>
        public static byte[] Uncompress(string input)
        {
            // Null, empty or whitespace input throws rather than returning an empty array.
            if (string.IsNullOrWhiteSpace(input))
            {
                throw new ArgumentNullException(nameof(input));
            }

            byte[] inputbytes = Convert.FromBase64String(input);
            return Ionic.Zlib.GZipStream.UncompressBuffer(inputbytes);
        }
    }
}
