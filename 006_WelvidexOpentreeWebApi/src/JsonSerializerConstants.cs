using Newtonsoft.Json;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Class JsonSerializerConstants.
    /// </summary>
    public static class JsonSerializerConstants
    {
        /// <summary>
        /// Class JsonSerilizerSettings.
        /// </summary>
        public static class Settings
        {
            /// <summary>
            /// The indented serialization
            /// </summary>
            public static JsonSerializerSettings Indented = new JsonSerializerSettings
            {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                PreserveReferencesHandling = PreserveReferencesHandling.All,
                TypeNameHandling = TypeNameHandling.Auto,
            };
        }

        /// <summary>
        /// Class State.
        /// </summary>
        public static class State
        {
            /// <summary>
            /// The with object name
            /// </summary>
            public static JsonSerializerSettings WithObjectName = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Objects
            };
        }

        /// <summary>
        /// Class Communication.
        /// </summary>
        public static class Communication
        {
            /// <summary>
            /// The with auto name
            /// </summary>
            public static JsonSerializerSettings WithAutoName = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                NullValueHandling = NullValueHandling.Ignore
            };

            /// <summary>
            /// The with object name
            /// </summary>
            public static JsonSerializerSettings WithObjectName = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Objects,
                NullValueHandling = NullValueHandling.Ignore
            };

            /// <summary>
            /// The fault Jsonserializersettings that include handling for reference loops.
            /// </summary>
            public static JsonSerializerSettings Fault = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                PreserveReferencesHandling = PreserveReferencesHandling.All,
                SerializationBinder = new WebApiFaultSerializationBinder()
            };
        }
    }
}
