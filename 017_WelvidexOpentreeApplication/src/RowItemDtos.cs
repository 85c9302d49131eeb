namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a table row pertaining to an instance.
    /// </summary>
    public class InstanceRowItemDto : RowItemDto
    {
    }

    /// <summary>
    ///     Represents a table row pertaining to a folder.
    /// </summary>
    public class FolderRowItemDto : RowItemDto
    {
    }

    /// <summary>
    ///     Represents a table row pertaining to a set.
    /// </summary>
    public class SetRowItemDto : RowItemDto
    {
    }

    /// <summary>
    ///     Represents a table row pertaining to a document.
    /// </summary>
    public class DocumentRowItemDto : RowItemDto
    {
    }
}
