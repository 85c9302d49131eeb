namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The message box window.
    /// </summary>
    public interface IMessageBoxView : IView
    {
    }
}
