namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The kind of a message (error, warning, information, question, success, busy or waiting);
    /// its type picks the indicator shown beside the message.
    /// </summary>
    public interface IMessageStatus : IViewModel
    {
    }
}
