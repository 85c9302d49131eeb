/*
 * Memberless IRightIdentifier that ProductRights pairs with the ExportDocuments URI.
 */
namespace Welvidex.Opentree.Identity
{
    public class ApplicationDocumentsExportRightIdentifier : IRightIdentifier
    {
    }
}
