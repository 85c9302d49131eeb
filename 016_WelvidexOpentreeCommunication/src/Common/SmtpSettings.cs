using ProtoBuf;

namespace Welvidex.Opentree.Communication.Common
{
    /// <summary>
    /// Serializable class for the email settings.
    /// </summary>
    [ProtoContract]
    public class SmtpSettings
    {
        /// <summary>
        /// The Smtp server address.
        /// </summary>
        [ProtoMember(1)]
        public string ServerAddress { get; set; }

        /// <summary>
        /// The Smtp server port.
        /// </summary>
        [ProtoMember(2)]
        public int ServerPort { get; set; }

        /// <summary>
        /// The email address.
        /// </summary>
        [ProtoMember(3)]
        public string EmailAddress { get; set; }

        /// <summary>
        /// The Smtp server Password.
        /// </summary>
        [ProtoMember(4)]
        public string Password { get; set; }

        /// <summary>
        /// Enables SSL for smtp communication.
        /// </summary>
        [ProtoMember(5)]
        public bool EnableSSL { get; set; }
    }
}
