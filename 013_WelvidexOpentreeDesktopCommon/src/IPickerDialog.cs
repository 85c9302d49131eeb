namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The dialog that hosts a picker.
    /// </summary>
    public interface IPickerDialog : IView
    {
    }
}
