namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// The sequence number.
    /// </summary>
    public class Sequence
    {
        /// <summary>
        /// Gets or sets the integer value of the sequence.
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Gets or sets the string representation of the sequence.
        /// </summary>
        public string Text { get; set; }

        /// <inheritdoc cref="System.Object.ToString" />
        public override string ToString()
        {
            // Text may be null, and in that case the override returns null.
            return this.Text;
        }

        /// <inheritdoc cref="System.Object.GetHashCode" />
        public override int GetHashCode()
        {
            // Equality and hashing use only Value, so Text is ignored.
            return this.Value.GetHashCode();
        }

        /// <inheritdoc cref="System.Object.Equals(object)" />
        public override bool Equals(object obj)
        {
            var other = obj as Sequence;
            // Comparing hashes is equivalent to comparing Value, because int.GetHashCode returns
            // the integer itself. As a result, 5 with text "E" equals 5 with text "5".
            return other != null && other.GetHashCode() == this.GetHashCode();
        }
    }
}
