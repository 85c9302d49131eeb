/*
 * Serializes a model to JSON once, in the constructor, into an in-memory buffer and exposes that
 * buffer as HttpContent with the application/json content type. SerializeToStreamAsync copies the
 * buffer out, TryComputeLength reports its size, and Dispose releases it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Class JsonContent.
    /// </summary>
    public class JsonContent : HttpContent
    {
        /// <summary>
        /// The stream
        /// </summary>
        private MemoryStream _stream;

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonContent"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <exception cref="ArgumentNullException">model</exception>
        public JsonContent(object model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            _stream = new MemoryStream();

            Headers.ContentType = new MediaTypeHeaderValue(MediaTypes.JsonType);

            var jsonTextWriter = new JsonTextWriter(new StreamWriter(_stream));

            // WithAutoName writes a $type entry only where the runtime type differs from the
            // declared type, and it leaves out null values.
            JsonSerializer.Create(JsonSerializerConstants.Communication.WithAutoName)
                .Serialize(jsonTextWriter, model);

            // Flushing pushes the text held by the writers into _stream. Without this step the
            // buffer could be empty or cut short.
            jsonTextWriter.Flush();

            // The stream is rewound so that the copy in SerializeToStreamAsync starts at the first
            // byte rather than at the end.
            _stream.Position = 0L;
        }

        /// <inheritdoc />
        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            return _stream.CopyToAsync(stream);
        }

        /// <inheritdoc />
        protected override bool TryComputeLength(out long length)
        {
            if (!_stream.CanSeek)
            {
                length = 0;
                return false;
            }

            // A memory stream knows its length, so the caller can send a Content-Length header
            // instead of streaming without one.
            length = _stream.Length;
            return true;
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing && _stream != null)
            {
                _stream.Dispose();
                _stream = null;
            }
        }
    }
}
