/*
 * Holds one argument's definition and parsed value, keyed by its lower-cased name.
 */
namespace Internal.Build
{
    public class Argument : IArgument
    {
        public string DefaultValue { get; set; }
        public string ActualValue { get; set; }
        public string ArgumentName { get; set; }
        public string Description { get; set; }
        public bool IsBoolean { get; set; }
        public bool Optional { get; set; }
        public string CollectionKey { get { return ArgumentName.ToLowerInvariant(); } }
        public override string ToString() { return CollectionKey; }
        /// <summary>
        /// Compares hash codes only, so any Argument whose name lower-cases to the same key counts
        /// as equal, which List Contains and IndexOf rely on.
        /// </summary>
        public override bool Equals(object obj) { return this.HashCompare(obj); }
        public override int GetHashCode() { return CollectionKey.GetHashCode(); }
    }
}
