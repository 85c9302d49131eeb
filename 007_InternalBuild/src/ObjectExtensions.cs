using System;

namespace Internal.Build
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Equality is only hash equality: objects with colliding hashes compare equal, so every
        /// type using this must hash all of its identity.
        /// </summary>
        public static bool HashCompare<TCompareType>(this TCompareType source, object objToCompare) where TCompareType : class
        {
            if (source == null) throw new ArgumentNullException("source");
            //return false if the obj can't be cast to the TCompare type.
            TCompareType compareObject = objToCompare as TCompareType;
            // The hashes are compared by the runtime type's GetHashCode, not by TCompareType's.
            return compareObject != null && objToCompare.GetHashCode() == source.GetHashCode();
        }
    }
}
