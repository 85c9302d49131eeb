namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The waiting window.
    /// </summary>
    public interface IWaitingView : IView
    {
    }
}
