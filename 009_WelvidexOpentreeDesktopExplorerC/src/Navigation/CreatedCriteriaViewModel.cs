/*
 * Registers a user-based criterion under the key CreatedAvailableCriteriaViewModel with
 * CreatedCriteriaDto as its DTO, leaving container creation to AbstractUserCriteriaViewModel.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "CreatedAvailableCriteriaViewModel")]
    class CreatedCriteriaViewModel : AbstractUserCriteriaViewModel, ICreatedCriteriaViewModel
    {
        public override Type TypeDto => typeof(CreatedCriteriaDto);
        public CreatedCriteriaViewModel(IUserCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc, input)
        {
            // Item-change monitoring is switched on here, as in the deleted and last-edited
            // variants.
            MonitorCriteriaItemChange = true;
            Criteria = new CreatedCriteriaDto();
        }
    }
}
