// Stand-in for WebApiContrib.Core.Formatter.Protobuf (not served by a registry): only the member
// that the code calls, the type model that protobuf content is written with; protobuf-net does the work.
using ProtoBuf.Meta;

namespace WebApiContrib.Core.Formatter.Protobuf
{
    /// <summary>
    /// The protobuf formatter's shared type model.
    /// </summary>
    public class ProtobufOutputFormatter
    {
        /// <summary>
        /// Gets the type model, protobuf-net's default one, so types that
        /// ProtobufAssemblyExtensions.PreCompileProtoBufTypes adds are written with it.
        /// </summary>
        public static RuntimeTypeModel Model => RuntimeTypeModel.Default;
    }
}
