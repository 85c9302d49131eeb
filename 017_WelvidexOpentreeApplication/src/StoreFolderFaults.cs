namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because the store folder cannot be located.
    /// </summary>
    public class StoreFolderNotFoundFault
    {
    }

    /// <summary>
    /// Represents exceptions occurring because the store is not contactable.
    /// </summary>
    public class StoreUnreachableFault
    {
    }
}
