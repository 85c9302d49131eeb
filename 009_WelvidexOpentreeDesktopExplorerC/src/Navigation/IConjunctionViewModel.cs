/*
 * An AND group of criteria containers that belongs to one criteria view model, can remove itself,
 * and serialises to a ConjunctionDto.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System.Collections.Generic;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public interface IConjunctionViewModel : IViewModel
    {
        IList<ICriteriaContainerViewModel> CriteriaContainers { get; }

        ICriteriaViewModel Criteria { get; }

        ICommand RemoveConjunctionCommand { get; }

        ConjunctionDto ToDto();
    }
}
