namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A view model that is told, just before its window shows, which view model owns it.
    /// </summary>
    public interface IWindowViewModel : IViewModel
    {
        void Loaded(object sender);
    }
}
