/*
 * Named groups of available search criteria. Each entry in a group pairs a selector view model
 * with the CriteriaDto it toggles.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface IAvailableCriteriaGroupViewModel : IViewModel
    {
        string Name { get; }

        IList<IAvailableCriteriaViewModel> CriteriaItems { get; }
    }


    public interface IAvailableCriteriaViewModel : IViewModel
    {
        ICriteriaSelectorViewModel Selector { get; }

        CriteriaDto Criteria { get; }
    }
}
