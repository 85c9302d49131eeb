namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A window that the view mediator shows; its DataContext is its view model.
    /// </summary>
    public interface IView
    {
        object DataContext { get; set; }
    }
}
