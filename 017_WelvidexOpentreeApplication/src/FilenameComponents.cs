/*
 * Parts a filename can be made of, from folder prefix to keyword.
 */
namespace Welvidex.Opentree.Application
{
    public enum FilenameComponents
    {
        FolderPrefix,
        IntentPrefix,
        Sequence,
        MajorVersion,
        MinorVersion,
        External,
        Keyword
    }
}
