/*
 * Observable contract pairing a settable category with a method that returns a settings container
 * view model.
 */
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface ICategoryOptionViewModel : IViewModel, INotifyPropertyChanged
    {
        ICategoryViewModel Category { get; set; }

        ISettingsContainerViewModel GetViewModel();
    }
}
