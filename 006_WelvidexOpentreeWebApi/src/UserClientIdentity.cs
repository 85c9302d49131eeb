using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// UserClientIdentity DTO
    /// </summary>
    [Serializable]
    public sealed class UserClientIdentity
    {
        /// <summary>
        /// User Id
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// ClientId
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// InternalUsername
        /// </summary>
        public string InternalUsername { get; set; }

        /// <summary>
        /// AuthenticationSource
        /// </summary>
        public string AuthenticationSource { get; set; }

        /// <summary>
        /// User Display Name
        /// </summary>
        public string UserDisplayName { get; set; }

        /// <summary>
        /// Forename
        /// </summary>
        public string Forename { get; set; }

        /// <summary>
        /// Surname
        /// </summary>
        public string Surname { get; set; }

        /// <summary>
        /// Initials
        /// </summary>
        public string Initials { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Signature
        /// </summary>
        public string Signature { get; set; }

        /// <summary>
        /// Thumbprint
        /// </summary>
        public string Thumbprint { get; set; }

        /// <summary>
        /// SessionId
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// Machine
        /// </summary>
        public string Machine { get; set; }

        /// <summary>
        /// Claims
        /// </summary>
        [JsonIgnore]
        public List<string> Claims { get; set; } = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="UserClientIdentity"/> class.
        /// </summary>
        public UserClientIdentity()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserClientIdentity"/> class.
        /// </summary>
        /// <param name="clientIdentityDto">ClientIdentityDto</param>
        public UserClientIdentity(UserClientIdentityDto clientIdentityDto)
        {
            // The copy leaves Claims as a new, empty list, since the DTO fields copied here do not
            // include it.
            if (clientIdentityDto == null)
            {
                throw new ArgumentNullException(nameof(clientIdentityDto));
            }

            UserId = clientIdentityDto.UserId;
            ClientId = clientIdentityDto.ClientId;
            Username = clientIdentityDto.Username;
            InternalUsername = clientIdentityDto.InternalUsername;
            AuthenticationSource = clientIdentityDto.AuthenticationSource;
            UserDisplayName = clientIdentityDto.UserDisplayName;
            Forename = clientIdentityDto.Forename;
            Initials = clientIdentityDto.Initials;
            Surname = clientIdentityDto.Surname;
            Thumbprint = clientIdentityDto.Thumbprint;
            SessionId = clientIdentityDto.SessionId;
            Machine = clientIdentityDto.Machine;
            Email = clientIdentityDto.Email;
            Signature = clientIdentityDto.Signature;
        }

        /// <summary>
        /// Serialize <see cref="UserClientIdentity"/> to Json
        /// </summary>
        /// <returns>Json string</returns>
        public string Serialize()
        {
            // TypeNameHandling.Objects writes a $type entry for each object. Claims is left out by
            // JsonIgnore, so it does not survive a round trip.
            return JsonConvert.SerializeObject(this, JsonSerializerConstants.State.WithObjectName);
        }

        /// <summary>
        /// Gets user display name in various formats
        /// </summary>
        /// <param name="format">optional name format enum</param>
        /// <returns>formatted user display name</returns>
        public string GetUserDisplayName(UserDisplayNameFormat format = UserDisplayNameFormat.ForenameSpaceSurname)
        {
            // Built from Forename and Surname, not UserDisplayName. A null part becomes empty, so
            // a missing surname leaves a trailing space. For example, Forename "F" and Surname "S"
            // give "F S", or "S, F". Unknown format values fall back to the first form.
            switch (format)
            {
                case UserDisplayNameFormat.ForenameSpaceSurname:
                    return Forename + " " + Surname;
                case UserDisplayNameFormat.SurnameCommaForename:
                    return Surname + ", " + Forename;
                default:
                    return Forename + " " + Surname;
            }
        }
    }
}
