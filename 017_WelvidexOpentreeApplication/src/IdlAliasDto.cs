/*
 * Describes one alias with its keyword, field, format, depth and capitalisation details, and
 * derives a tag name from the alias text.
 */
using System.Linq;

namespace Welvidex.Opentree.Application
{
    public class IdlAliasDto 
    {
        public long Id { get; set; }
        public string Alias { get; set; }
        public long KeywordId { get; set; }
        public KeywordType KeywordType { get; set; }
        public string FieldName { get; set; }
        public string Format { get; set; }
        public long TransitionId { get; set; }
        public int Depth { get; set; }

        public TextStyle CapitalisationStyle { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// True only when [, ], ( and ) all appear somewhere in Alias, in any order; a null Alias
        /// throws.
        /// </summary>
        public bool AliasHasDelimiter()
        {
            return Alias.Contains("[") && Alias.Contains("]") && Alias.Contains("(") && Alias.Contains(")");
        }

        /// <summary>
        /// With all delimiters, returns the text before the first '[', so Name[x](y) gives Name;
        /// otherwise returns Alias whole.
        /// </summary>
        public string TagName()
        {
            return !AliasHasDelimiter()
                ? Alias
                : Alias.Split('[').FirstOrDefault();
        }
    }
}
