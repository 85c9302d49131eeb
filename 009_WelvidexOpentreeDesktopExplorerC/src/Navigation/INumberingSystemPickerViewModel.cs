namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.ComponentModel;
    using System.Collections.Generic;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// INumberingSystemPickerViewModel
    /// </summary>
    public interface INumberingSystemPickerViewModel: ICriteriaPicker<CriteriaItemValueDto>, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the available numbering systems.
        /// </summary>
        public IList<TextCritieraItemDisplayValueViewModel> AvailableNumberingSystems { get; }
    }
}
