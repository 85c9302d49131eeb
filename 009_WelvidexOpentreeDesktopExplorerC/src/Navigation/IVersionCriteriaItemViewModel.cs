/*
 * Version criteria item whose value is a CriteriaItemValueDto; it is also a criteria DTO provider
 * and exposes a bindable WPF ShowDialogCommand.
 */
using Welvidex.Opentree.Application;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public interface IVersionCriteriaItemViewModel
        : ICriteriaItemViewModel<CriteriaItemValueDto>, ICriteriaItemDtoProvider
    {
        public ICommand ShowDialogCommand { get; }
    }
}
