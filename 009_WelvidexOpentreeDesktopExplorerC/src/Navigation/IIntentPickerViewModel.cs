namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.ComponentModel;
    using System.Collections.Generic;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// IIntentPickerViewModel
    /// </summary>
    public interface IIntentPickerViewModel : ICriteriaPicker<CriteriaItemValueDto>, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the available intents.
        /// </summary>
        public IList<Intent> AvailableIntents { get; }
    }
}
