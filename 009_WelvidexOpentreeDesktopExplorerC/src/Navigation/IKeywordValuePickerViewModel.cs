namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.ComponentModel;
    using System.Collections.Generic;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// IKeywordValuePickerViewModel
    /// </summary>
    public interface IKeywordValuePickerViewModel : ICriteriaPicker<CriteriaItemValueDto>, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the available keyword values.
        /// </summary>
        public IList<IEmptyTextCriteriaItemDisplayValueViewModel> AvailableKeywordValues { get; }
    }
}
