/*
 * GET says whether creation from a template or from an import is allowed; POST sends the chosen
 * creation mode.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectCreationModeActionGetResponse
    {
        public bool AllowCreateFromTemplate { get; set; }

        public bool AllowCreateFromImport { get; set; }
    }

    public class SelectCreationModeActionPostRequest
    {
        public DocumentCreationModeDto CreationMode { get; set; }
    }
}
