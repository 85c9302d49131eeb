using Welvidex.Opentree.Application;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    /// <summary>
    /// Type criterion item whose value is picked through a dialog.
    /// </summary>
    public interface ITypeCriteriaItemViewModel
        : ICriteriaItemViewModel<CriteriaItemValueDto>, ICriteriaItemDtoProvider
    {
        /// <summary>
        /// Command that triggers the dialog with the type picker.
        /// </summary>
        public ICommand ShowDialogCommand { get; }
    }
}
