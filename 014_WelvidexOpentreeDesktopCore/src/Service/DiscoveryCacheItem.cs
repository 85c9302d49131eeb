/*
 * Holds one cached service address, keyed by well-known name, together with the time it was added.
 * NetworkDomain uses it for its one-hour discovery cache.
 */
using System;

namespace Welvidex.Opentree.Desktop.Core.Service
{
    /// <summary>
    /// Caches service endpoint locations
    /// </summary>
    class DiscoveryCacheItem
    {

        public string WellKnownName { get; }

        /// <summary>
        /// Service Uri location
        /// </summary>
        public Uri Uri { get; }

        public DateTime AddedTime { get; }

        /// <summary>
        /// This constructor sets only the name and builds a lookup probe, whose Uri stays null and
        /// whose AddedTime stays DateTime.MinValue.
        /// </summary>
        public DiscoveryCacheItem(string wellKnownName)
        {
            WellKnownName = wellKnownName;
        }

        public DiscoveryCacheItem(string wellKnownName, Uri uri, DateTime addedTime)
        {
            WellKnownName = wellKnownName;
            Uri = uri;
            AddedTime = addedTime;
        }

        /// <summary>
        /// The entry is stamped with the local DateTime.Now, which is the clock
        /// NetworkDomain.LookupItem uses to check expiry.
        /// </summary>
        public DiscoveryCacheItem(string wellKnownName, Uri uri) : this(wellKnownName, uri, DateTime.Now)
        {
        }

        public override bool Equals(object obj)
        {
            return this.HashCompare<DiscoveryCacheItem>(obj);
        }

        public override int GetHashCode()
        {
            // The hash depends on WellKnownName alone, so a null name makes this throw
            // NullReferenceException.
            return WellKnownName.GetHashCode();
        }
    }
}
