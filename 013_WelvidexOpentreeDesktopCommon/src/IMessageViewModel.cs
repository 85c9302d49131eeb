namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A message with its status, as listed by the notification control.
    /// </summary>
    public interface IMessageViewModel : IViewModel
    {
        IMessageStatus Status { get; set; }

        string Message { get; set; }

        bool IsMainMessage { get; set; }

        Arrangement Arrangement { get; set; }
    }
}
