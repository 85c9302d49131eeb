using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface ISearchRibbonGroupViewModel : IRibbonGroupViewModel, IViewModel, INotifyPropertyChanged
    {
        ICommand ShowCriteriaCommand { get; }
    }
}
