/*
 * Ribbon tab contract: the list of ribbon groups on the tab, and an IsSelected flag that can be
 * set and is observable through INotifyPropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IRibbonTabViewModel : IViewModel, INotifyPropertyChanged
    {
        IList<IRibbonGroupViewModel> Groups { get; }

        bool IsSelected { get; set; }
    }
}
