namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the post checkout action.
    /// </summary>
    public interface IPostCheckoutActionViewModel : IOverviewActionViewModel
    {
    }
}
