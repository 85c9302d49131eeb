namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.Windows.Input;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    #region Interface(s)

    /// <summary>
    /// IIdlGroupCriteriaItemViewModel
    /// </summary>
    public interface IIdlGroupCriteriaItemViewModel : ICriteriaItemDtoProvider, ICriteriaItemViewModel<CriteriaItemValueDto>
    {
        /// <summary>
        /// Gets the ShowDialogCommand.
        /// </summary>
        ICommand ShowDialogCommand { get; }
    }
    #endregion
}
