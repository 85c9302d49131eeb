namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the post copyout action.
    /// </summary>
    public interface IPostCopyoutActionViewModel : IOverviewActionViewModel
    {
    }
}
