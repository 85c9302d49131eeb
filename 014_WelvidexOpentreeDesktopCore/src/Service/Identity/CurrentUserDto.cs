using System;
using Newtonsoft.Json;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Equality and hashing use DisplayName and Username only. Two instances that differ just in
    /// InternalUsername are equal.
    /// </summary>
    public class CurrentUserDto
    {
        /// <summary>
        /// Gets or Sets DisplayName
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or Sets Username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or Sets InternalUsername
        /// </summary>
        public string InternalUsername { get; set; }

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
            return Equals(obj as CurrentUserDto);
        }

        /// <summary>
        /// Returns true if CurrentUserDto instances are equal
        /// </summary>
        /// <param name="obj">Instance of CurrentUserDto to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CurrentUserDto obj)
        {
            if (obj == null)
                return false;

            // Ordinal, case-sensitive comparison per field. Two nulls count as equal.
            return
                (
                    DisplayName == obj.DisplayName ||
                    (DisplayName != null &&
                    DisplayName.Equals(obj.DisplayName))
                ) &&
                (
                    Username == obj.Username ||
                    (Username != null &&
                    Username.Equals(obj.Username))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Null fields are skipped, so both null gives 41. With only Username set, the hash is
            // 41 * 57 + that string's hash. Equal objects always hash alike, since the same two
            // fields feed both methods.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;

                if (DisplayName != null)
                    hashCode = hashCode * 57 + DisplayName.GetHashCode();
                if (Username != null)
                    hashCode = hashCode * 57 + Username.GetHashCode();

                return hashCode;
            }
        }
    }
}
