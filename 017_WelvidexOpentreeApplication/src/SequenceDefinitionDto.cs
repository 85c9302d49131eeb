namespace Welvidex.Opentree.Application
{
    ///<summary>
    /// Contains properties describing a numbering sequence definition.
    ///</summary>
    public class SequenceDefinitionDto
    {
        /// <summary>
        /// Gets or sets the numbering sequence id.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the numbering sequence name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the start of the sequence range.
        /// </summary>
        public int RangeStart { get; set; }

        /// <summary>
        /// Gets or sets the end of the sequence range.
        /// </summary>
        public int RangeEnd { get; set; }

        /// <summary>
        /// Gets or sets whether the sequence is Numeric or Alphabetical.
        /// </summary>
        public SequenceDataType SequenceType { get; set; }

        /// <summary>
        /// Gets or sets whether the sequence is displayed with padding.
        /// </summary>
        public long Padding { get; set; }

        /// <summary>
        /// Gets or sets whether the sequence is displayed uppercase, lowercase, Sentence or Title case.
        /// </summary>
        public TextStyle TextStyle { get; set; }
    }
}
