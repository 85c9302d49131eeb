namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.Windows.Input;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    #region Interface(s)

    /// <summary>
    /// IIntentCriteriaItemViewModel
    /// </summary>
    public interface IIntentCriteriaItemViewModel : ICriteriaItemDtoProvider, ICriteriaItemViewModel<CriteriaItemValueDto>
    {
        /// <summary>
        /// Gets the ShowDialogCommand.
        /// </summary>
        ICommand ShowDialogCommand { get; }
    }
    #endregion
}
