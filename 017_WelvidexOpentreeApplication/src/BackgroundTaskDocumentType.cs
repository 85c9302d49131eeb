/*
 * Which documents a background task covers: live, attached, or both.
 */
namespace Welvidex.Opentree.Application
{
    public enum BackgroundTaskDocumentType
    {
        Live,
        Attached,
        Both
    }
}
