namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The button a message box was closed with; None until one is pressed.
    /// </summary>
    public enum MessageBoxReturn
    {
        None,
        Ok,
        OK = Ok
    }
}
