namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The please-wait window.
    /// </summary>
    public interface IPleaseWaitView : IView
    {
    }
}
