using System;
using Newtonsoft.Json;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Identity is the Id alone: two providers with the same Id are equal even if every other field
    /// differs, and hashing matches that.
    /// </summary>
    public class TrustedDomainIdentityProviderDto
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or Sets DomainName
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Gets or Sets Endpoint
        /// </summary>
        public string Endpoint { get; set; }

        /// <summary>
        /// Gets or Sets Thumbprint
        /// </summary>
        public string Thumbprint { get; set; }

        /// <summary>
        /// The SSL certificate issuer
        /// </summary>
        public string IssuedBy { get; set; }

        /// <summary>
        /// The SSL certificate domain name (CN)
        /// </summary>
        public string IssuedTo { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as TrustedDomainIdentityProviderDto);
        }

        /// <summary>
        /// Returns true if TrustedDomainIdentityProviderDto instances are equal
        /// </summary>
        /// <param name="obj">Instance of TrustedDomainIdentityProviderDto to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TrustedDomainIdentityProviderDto obj)
        {
            if (obj == null)
                return false;

            // DomainName, Endpoint and the certificate fields are ignored, so an entry with
            // changed details still equals the old one.
            return Id == obj.Id || Id.Equals(obj.Id);
        }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // One field per line, each followed by a newline, the last one included.
            return $"Id:{Id}\nDomainName:{DomainName}\nEndpoint:{Endpoint}\nThumbprint:{Thumbprint}\nIssuedBy:{IssuedBy}\nIssuedTo:{IssuedTo}\n";
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // int.GetHashCode returns the value itself, so Id 5 gives 41 * 57 + 5 = 2342.
                hashCode = hashCode * 57 + Id.GetHashCode();

                return hashCode;
            }
        }
    }
}
