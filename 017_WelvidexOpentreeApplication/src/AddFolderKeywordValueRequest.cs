/*
 * Carries the input for adding one keyword value to a folder within an instance.
 */
namespace Welvidex.Opentree.Application
{
    public class AddFolderKeywordValueRequest
    {		
		public long InstanceId { get; set; }

		public long FolderId { get; set; }

		public long KeywordId { get; set; }
		
		public string Value { get; set; }

		/// <summary>
		/// The -1 default is the same id ObjectKeywordValue treats as free entry.
		/// </summary>
		public long DefinedKeywordValueId { get; set; } = -1;		
    }
}
