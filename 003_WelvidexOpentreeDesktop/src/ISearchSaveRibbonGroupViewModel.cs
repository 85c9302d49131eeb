using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface ISearchSaveRibbonGroupViewModel : IRibbonGroupViewModel, IViewModel, INotifyPropertyChanged
    {
        ICommand ShowSearchCommand { get; }
    }
}
