namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides details about an fault caused by a failed object lookup.
    /// </summary>
    public class ObjectNotFoundFault
    {
        /// <summary>
        /// Initializes a new instance of the ObjectNotFoundFault class, targeting a specific object type.
        /// </summary>
        /// <param name="objectType">The name of the object lookup failed for.</param>
        public ObjectNotFoundFault(string objectType)
        {
            // The type name is stored as given. Null or empty is kept without any check.
            ObjectType = objectType;
        }

        /// <summary>
        /// Provides the name of the object for which the lookup failed.
        /// </summary>
        public string ObjectType { get; set; }
    }
}
