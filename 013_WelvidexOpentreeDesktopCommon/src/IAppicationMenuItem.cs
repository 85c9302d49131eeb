
namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// An entry of the application menu; clicking it runs Command with the entry.
    /// </summary>
    public interface IAppicationMenuItem
    {
        System.Windows.Input.ICommand Command { get; }
    }
}
