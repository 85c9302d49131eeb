namespace Welvidex.Opentree.Desktop.Core
{
    using System;

    /// <summary>Encapsulated methods to extended <see cref="System.Object" />.</summary>    
    public static class ObjectExtensions
    {
        /// <summary>Compares hash of objects.</summary>
        /// <typeparam name="TCompareType">Type of object to compare.</typeparam>
        /// <param name="source">The instance to compare against. If <c>null</c> throws an <c>ArgumentNullException</c>.</param>
        /// <param name="objToCompare">The <see cref="System.Object" /> to compare to.</param>
        /// <returns><c>true</c> if the <c>objToCompare</c> matches the current instance of the object hash; otherwise <c>false</c>.</returns>
        public static bool HashCompare<TCompareType>(this TCompareType source, object objToCompare)
            where TCompareType : class
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // Only true when objToCompare is a TCompareType or derived from it; null gives false.
            // Equal hash codes do not prove equal objects.
            var obj = objToCompare as TCompareType;
            return obj != null && objToCompare.GetHashCode() == source.GetHashCode();
        }
    }
}
