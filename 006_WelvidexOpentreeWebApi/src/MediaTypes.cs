namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Supported media types
    /// </summary>
    public static class MediaTypes
    {
        /// <summary>
        /// Json media type
        /// </summary>
        public const string JsonType = "application/json";

        /// <summary>
        /// ProtoBuf media type
        /// </summary>
        public const string ProtobufType = "application/x-protobuf";
    }
}
