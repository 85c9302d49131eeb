namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.ComponentModel;
    using System.Collections.Generic;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// IIdlGroupPickerViewModel
    /// </summary>
    public interface IIdlGroupPickerViewModel : ICriteriaPicker<CriteriaItemValueDto>, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the available idl group.
        /// </summary>
        public IList<IEmptyTextCriteriaItemDisplayValueViewModel> AvailableIdlGroup { get; }
    }
}
