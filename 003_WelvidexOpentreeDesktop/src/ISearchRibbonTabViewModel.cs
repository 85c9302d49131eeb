/*
 * Search ribbon tab contract. It is a ribbon tab with groups and a selection flag, and its
 * Initialise is awaitable and takes a view's Guid.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface ISearchRibbonTabViewModel : IRibbonTabViewModel, IViewModel, INotifyPropertyChanged
    {
        Task Initialise(Guid viewId);
    }
}
