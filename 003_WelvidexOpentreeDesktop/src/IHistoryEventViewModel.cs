/*
 * Declares a view model wrapping one history event, with an expanded flag for the view.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IHistoryEventViewModel : IViewModel
    {
        IHistoryEvent Event { get; }

        bool IsExpanded { get; set; }
    }
}
