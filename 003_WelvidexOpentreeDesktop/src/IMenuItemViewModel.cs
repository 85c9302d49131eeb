/*
 * A menu item view model whose only member is Item, a settings container view model.
 */
using System.ComponentModel;
using System.Windows;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IMenuItemViewModel : IViewModel, INotifyPropertyChanged
    {
        ISettingsContainerViewModel Item { get; }

    }
}
