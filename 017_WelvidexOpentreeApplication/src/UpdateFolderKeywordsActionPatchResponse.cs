/*
 * Returns the keyword value id resulting from the patch.
 */
namespace Welvidex.Opentree.Application
{
    public class UpdateFolderKeywordsActionPatchResponse
    {
        public long KeywordValueId { get; set; }
    }
}
