/*
 * File ticket kinds: download, upload, user-file creation, copies or moves from templates, user
 * files or live, recycle bin moves, recovery and purge.
 */
namespace Welvidex.Opentree.Application
{
    public enum TicketType
    {
        Download,
        Upload,
        UserFileCreation,
        CopyFromTemplate,
        MoveFromUserFile,
        CopyFromLive,
        MoveFromLive,
        MoveToRecycleBin,
        RecoverFromRecycleBin,
        Purge
    }
}
