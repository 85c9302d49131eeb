/*
 * Adds an Equals overload that counts two objects as equal when the other object has the same type
 * and both report the same hash code.
 */
using System;

namespace Welvidex.Opentree
{
    public static class ObjectExtensions
    {
        public static bool Equals<TCompareType>(this TCompareType source, object objToCompare) where TCompareType : class
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            var targetObject = objToCompare as TCompareType;

            // A null objToCompare, or one of another type, fails the as cast and gives false.
            return targetObject != null && objToCompare.GetHashCode() == source.GetHashCode();
        }
    }
}
