/*
 * User criteria item whose value is a CriteriaItemValueDto; it is also a criteria DTO provider and
 * exposes a bindable WPF ShowDialogCommand.
 */
using Welvidex.Opentree.Application;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public interface IUserCriteriaItemViewModel
        : ICriteriaItemViewModel<CriteriaItemValueDto>, ICriteriaItemDtoProvider
    {
        ICommand ShowDialogCommand { get; }
    }
}
