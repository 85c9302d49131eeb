namespace Welvidex.Opentree.Identity {
    /// <summary>
    /// Identity is the Uri alone. Uri must be non-null before hashing or comparing, or a
    /// NullReferenceException follows.
    /// </summary>
    public class RightIdentity {
        public string Uri { get; set; }
        public string AppliesTo { get; set; }

        public override int GetHashCode() {
            return this.Uri.GetHashCode();
        }

        public override bool Equals(object obj) {
            RightIdentity objEquatable = (obj as RightIdentity);
            // Compares the Uri values of the two objects, so AppliesTo plays no part.
            return objEquatable != null && this.Uri.Equals(objEquatable.Uri);
        }
    }
}
