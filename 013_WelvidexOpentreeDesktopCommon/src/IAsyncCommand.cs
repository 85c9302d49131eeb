using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A command whose execution can be awaited.
    /// </summary>
    public interface IAsyncCommand : System.Windows.Input.ICommand
    {
        Task ExecuteAsync(object parameter);
    }
}
