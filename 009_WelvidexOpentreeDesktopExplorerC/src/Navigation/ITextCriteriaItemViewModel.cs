/*
 * Text criteria item whose value is a plain string; it is also a criteria DTO provider and exposes
 * a bindable KeyEnterCommand.
 */
using Welvidex.Opentree.Application;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public interface ITextCriteriaItemViewModel
        : ICriteriaItemViewModel<string>, ICriteriaItemDtoProvider
    {
        ICommand KeyEnterCommand { get; }
    }
}
