using System;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.CommandLine;

namespace Welvidex.Opentree.CommandLine
{
    /// <summary>Argument is used by GetArguments to validate and default values.</summary>
    public class Argument : IArgument
    {
        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string ActualValue { get; set; }

        /// <summary>
        /// Gets or sets the name of the argument.
        /// </summary>
        public string ArgumentName { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is boolean.
        /// </summary>
        public bool IsBoolean { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this argument is optional.
        /// </summary>
        public bool Optional { get; set; }

        /// <summary> This property returns the ArgumentName in Lower Case. We need to return the name in lower case
        /// to escape case sensitivity in lookup from Argument Collections. </summary>
        public string CollectionKey
        {
            // Lowercasing with the invariant culture makes lookups case-insensitive and
            // independent of the current culture. A null ArgumentName throws here, and so does
            // every Equals, GetHashCode or ToString that reaches this property.
            get { return this.ArgumentName.ToLowerInvariant(); }
        }

        /// <summary> Over riding the default ToString to give a more meaningful 
        /// response that is CollectionKey</summary>
        /// <returns>The collection key.</returns>
        public override string ToString()
        {
            // Returning the lowercased key means diagnostic output shows the name as it is
            // matched, not as it was declared.
            return this.CollectionKey;
        }

        /// <summary>Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.</summary>
        /// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            // Equality is delegated to ObjectExtensions, while hashing below uses CollectionKey,
            // so the two must agree for the list Contains and IndexOf lookups in the container to
            // work.
            return ObjectExtensions.Equals(this, obj);
        }

        /// <summary>Serves as a hash function for a particular type. </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object" />.</returns>
        public override int GetHashCode()
        {
            // Hashing the lowercased name gives "Input" and "input" the same hash code.
            return this.CollectionKey.GetHashCode();
        }
    }
}
