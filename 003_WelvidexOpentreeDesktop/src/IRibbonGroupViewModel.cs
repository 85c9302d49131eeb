/*
 * Base contract for ribbon group view models: a settable Enabled flag and a read-only header view
 * model, with change notification.
 */
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IRibbonGroupViewModel : IViewModel, INotifyPropertyChanged
    {
        bool Enabled { get; set; }

        IRibbonGroupHeaderViewModel Header { get; }
    }
}
