/*
 * Holds one text keyword value with its parent link. It is valid when it refers to a predefined
 * value or has non-blank text.
 */
namespace Welvidex.Opentree.Desktop
{
    public class TextKeywordValue : IKeywordValue
    {
        public long Id { get; set; }
        public long DefinedValueId { get; set; }
        public string Value { get; set; }
        public long ParentKeywordValueId { get; set; }

        #region Value Validation

        public bool Validate() => DefinedValueId != -1L || !string.IsNullOrWhiteSpace(Value);

        #endregion
    }
}
