using System;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A waiting window that closes itself after its timeout, or once CancelledCallback returns
    /// true.
    /// </summary>
    public interface IWaitingViewModel : IWindowViewModel, IClosingNotify
    {
        Func<bool> CancelledCallback { get; set; }

        string Title { get; set; }
    }
}
