namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A please-wait message, open from its window's load until it closes.
    /// </summary>
    public interface IPleaseWaitViewModel : IWindowViewModel, IClosingNotify
    {
        bool IsOpen { get; }

        string Message { get; set; }
    }
}
