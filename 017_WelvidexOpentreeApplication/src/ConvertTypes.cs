using System;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Maps between ChildType and ObjectType. Only Instance, Folder, Set and Document have a
    /// counterpart, so any other value throws rather than mapping silently.
    /// </summary>
    public static class ConvertTypes
    {
        /// <summary>
        /// Converts the provided ChildType to it's corresponding value in ObjectType. 
        /// </summary>
        /// <param name="childType">The ChildType being converted.</param>
        /// <returns>The corresponding value from ObjectType provided the value of ChildType.</returns>
        /// <exception cref="ArgumentOutOfRangeException">If an invalid value is passed to childType.</exception>
        public static ObjectType ToObjectType(this ChildType childType)
        {
            // A new member added to ChildType reaches the default branch and throws until a case
            // is added here.
            switch (childType)
            {
                case ChildType.Instance:
                    return ObjectType.Instance;
                case ChildType.Folder:
                    return ObjectType.Folder;
                case ChildType.Set:
                    return ObjectType.Set;
                case ChildType.Document:
                    return ObjectType.Document;
                default:
                    // This also covers values cast from out-of-range integers, such as
                    // (ChildType)99.
                    throw new ArgumentOutOfRangeException(nameof(childType));
            }
        }

        /// <summary>
        /// Converts the provided ObjectType to it's corresponding value in ChildType. 
        /// </summary>
        /// <param name="objectType">The ObjectType being converted.</param>
        /// <returns>The corresponding value from ChildType provided the value of ObjectType.</returns>
        /// <exception cref="ArgumentOutOfRangeException">If an invalid value is passed to objectType.</exception>
        public static ChildType ToChildType(this ObjectType objectType)
        {
            // This must stay the exact inverse of ToObjectType, so that converting a value there
            // and back returns the value it started with.
            switch (objectType)
            {
                case ObjectType.Instance:
                    return ChildType.Instance;
                case ObjectType.Folder:
                    return ChildType.Folder;
                case ObjectType.Set:
                    return ChildType.Set;
                case ObjectType.Document:
                    return ChildType.Document;
                default:
                    // Any ObjectType member outside the four shared ones throws here rather than
                    // picking a fallback.
                    throw new ArgumentOutOfRangeException(nameof(objectType));
            }
        }
    }
}
