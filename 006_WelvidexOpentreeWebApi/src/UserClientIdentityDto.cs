using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using ProtoBuf;

namespace Welvidex.Opentree.WebApi
{
    [ProtoContract]
    public class UserClientIdentityDto
    {
        #region Properties

        /// <summary>
        /// Gets or sets the unique internal id for the user
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the RSSO client id to identify the application using user authentication.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets the unique User Identifier.  If Authentication source is "EnterpriseOpenTree", will be email.
        /// If Authentication source is "OpenTree", this will be the Id or username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the unique internal (oi.user) username
        /// </summary>
        public string InternalUsername { get; set; }

        /// <summary>
        /// Gets or sets the authentication authority who authenticated this User. Expected values are "EnterpriseOpenTree" or "OpenTree".
        /// </summary>
        public string AuthenticationSource { get; set; }

        /// <summary>
        /// Gets or sets the display name of the user
        /// </summary>
        public string UserDisplayName { get; set; }

        /// <summary>
        /// Gets or sets the first name
        /// </summary>
        public string Forename { get; set; }

        /// <summary>
        /// Gets or sets the surname
        /// </summary>
        public string Surname { get; set; }

        /// <summary>
        /// Gets or sets the initials
        /// </summary>
        public string Initials { get; set; }

        /// <summary>
        /// Gets or sets the thumbprint
        /// </summary>
        public string Thumbprint { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier of this client
        /// </summary>
        /// <example>{26F8F7E7-6212-4252-927F-1FCB4F0915F2}</example>
        public string SessionId { get; set; }

        /// <summary>
        /// Gets or sets the name of the machine the user is using
        /// </summary>
        public string Machine { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the email signature.
        /// </summary>
        public string Signature { get; set; }

        #endregion

        #region 

        public UserClientIdentityDto()
        {

        }

        /// <summary>
        /// Copies every field one to one. A null source throws.
        /// </summary>
        public UserClientIdentityDto(UserClientIdentity userClientIdentity)
        {
            if (userClientIdentity == null)
                throw new ArgumentNullException(nameof(userClientIdentity));

            this.UserId = userClientIdentity.UserId;
            this.ClientId = userClientIdentity.ClientId;
            this.Username = userClientIdentity.Username;
            this.InternalUsername = userClientIdentity.InternalUsername;
            this.AuthenticationSource = userClientIdentity.AuthenticationSource;
            this.UserDisplayName = userClientIdentity.UserDisplayName;
            this.Forename = userClientIdentity.Forename;
            this.Initials = userClientIdentity.Initials;
            this.Surname = userClientIdentity.Surname;
            this.Thumbprint = userClientIdentity.Thumbprint;
            this.SessionId = userClientIdentity.SessionId;
            this.Machine = userClientIdentity.Machine;
            this.Email = userClientIdentity.Email;
            this.Signature = userClientIdentity.Signature;
        }

        /// <summary>
        /// ReadToken only parses the token. Signature and lifetime are not checked here.
        /// </summary>
        public UserClientIdentityDto(string accessToken)
        {
            var handler = new JwtSecurityTokenHandler();
            var tokenData = handler.ReadToken(accessToken) as JwtSecurityToken;

            // The primarysid claim takes priority and sub is the fallback.
            var claim = tokenData.Claims.FirstOrDefault(c => c.Type == "http://schemas.microsoft.com/ws/2008/06/identity/claims/primarysid");
            if (claim == null)
            {
                claim = tokenData.Claims.FirstOrDefault(c => c.Type == "sub");
            }

            // If neither claim is present the result is -1. A non-numeric value throws
            // FormatException.
            this.UserId = Convert.ToInt32(claim?.Value ?? "-1");
                
            // client_id and amr are matched case-insensitively. Every other claim type needs an
            // exact match.
            this.ClientId = tokenData.Claims.FirstOrDefault(c => c.Type.Equals("client_id", StringComparison.OrdinalIgnoreCase))?.Value ?? string.Empty;
            // Missing claims become empty strings, never null.
            this.Username = tokenData.Claims.FirstOrDefault(c => c.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier")?.Value ?? string.Empty;
            this.InternalUsername = tokenData.Claims.FirstOrDefault(c => c.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name")?.Value ?? string.Empty;
            this.AuthenticationSource = tokenData.Claims.FirstOrDefault(c => c.Type.Equals("amr", StringComparison.OrdinalIgnoreCase))?.Value ?? string.Empty;
            this.Forename = tokenData.Claims.FirstOrDefault(c => c.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/givenname")?.Value ?? string.Empty;
            this.Initials = tokenData.Claims.FirstOrDefault(c => c.Type == "http://schemas.welvidex.com/opentree/identity/initials")?.Value ?? string.Empty;
            this.Surname = tokenData.Claims.FirstOrDefault(c => c.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname")?.Value ?? string.Empty;
            this.Thumbprint = tokenData.Claims.FirstOrDefault(c => c.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/thumbprint")?.Value ?? string.Empty;
            this.SessionId = tokenData.Claims.FirstOrDefault(c => c.Type == "http://schemas.welvidex.com/opentree/identity/session")?.Value ?? string.Empty;
            this.Machine = tokenData.Claims.FirstOrDefault(c => c.Type == "http://schemas.welvidex.com/opentree/identity/machineName")?.Value ?? string.Empty;
            this.Email = tokenData.Claims.FirstOrDefault(c => c.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress")?.Value ?? string.Empty;
            this.Signature = tokenData.Claims.FirstOrDefault(c => c.Type == "http://schemas.welvidex.com/opentree/identity/signature")?.Value ?? string.Empty;
            // The display name is built from the names, not read from a claim. With both names
            // missing it is a single space.
            this.UserDisplayName = this.Forename + " " + this.Surname;
        }

	    #endregion

	}
}
