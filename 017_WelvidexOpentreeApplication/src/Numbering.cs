/*
 * Defines the tokens of a numbering format, plus regex patterns and group names that pull the
 * number out of keyword and free-type tokens.
 */
namespace Welvidex.Opentree.Application
{
    public class Numbering
    {
        public const string FolderPrefix = "<F>";
        public const string IntentPrefix = "<I>";
        public const string MajorSequence = "<S>";
        public const string MinorSequence = "<T>";
        public const string MajorVersion = "<M>";
        public const string MinorVersion = "<N>";
        public const string ExternalPrefix = "<E>";
        public const string ExtensionPrefix = "<EX>";
        public const string KeywordPrefix = "<K";
        /// <summary>
        /// On "&lt;K12&gt;" the KeywordId group captures "12"; the prefix lacks "&gt;" because
        /// digits follow.
        /// </summary>
        public const string KeywordPrefixRegex = @"\<K(?'KeywordId'\d+)\>";
        public const string KeywordNamedGroup = "KeywordId";
        public const string FreetypePrefix = "<L";
        public const string FreetypePrefixRegex = @"\<L(?'Length'\d+)\>";
        public const string FreetypeNamedGroup = "Length";
    }
}
