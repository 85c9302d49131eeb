namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.ComponentModel;
    using System.Collections.Generic;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// IModePickerViewModel
    /// </summary>
    public interface IModePickerViewModel : IPickerViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the available modes.
        /// </summary>
        IList<ISearchComparisionTypeViewModel> AvailableModes { get; }

        /// <summary>
        /// Gets the container.
        /// </summary>
        ICriteriaContainerViewModel Container { get; }
    }
}
