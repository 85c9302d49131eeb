/*
 * Wraps a model as HttpContent under the application/x-protobuf content type. The model is
 * serialized with protobuf-net only when the content is written, not when it is built.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using ProtoBuf;
using WebApiContrib.Core.Formatter.Protobuf;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Class ProtoBufContent.
    /// </summary>
    public class ProtoBufContent : HttpContent
    {
        /// <summary>
        /// The model
        /// </summary>
        private readonly object _model;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtoBufContent"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <exception cref="ArgumentNullException">model</exception>
        public ProtoBufContent(object model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));

            Headers.ContentType = new MediaTypeHeaderValue(MediaTypes.ProtobufType);
        }

        /// <inheritdoc />
        protected override Task SerializeToStreamAsync(System.IO.Stream stream, TransportContext context)
        {
            // Serialization runs synchronously. The TaskCompletionSource turns any exception into
            // a faulted task rather than a throw out of this method.
            var task = new TaskCompletionSource<object>();

            try
            {
                ProtobufOutputFormatter.Model.Serialize(stream, _model);
                task.SetResult(null);
            }
            catch (Exception exception)
            {
                task.SetException(exception);
            }

            return task.Task;
        }

        /// <inheritdoc />
        protected override bool TryComputeLength(out long length)
        {
            // The size is not known until the model is serialized, so no length is reported in
            // advance.
            length = -1;
            return false;
        }
    }
}
