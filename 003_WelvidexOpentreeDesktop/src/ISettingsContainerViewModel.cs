/*
 * Contract for settings views that can be navigated to and refreshed asynchronously.
 */
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface ISettingsContainerViewModel : IViewModel
    {
        Task NavigateTo();

        Task Refresh();
    }
}
