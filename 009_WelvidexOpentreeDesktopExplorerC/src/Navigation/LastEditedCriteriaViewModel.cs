/*
 * Registers a user-based criterion under the key LastEditedAvailableCriteriaViewModel with
 * EditedCriteriaDto as its DTO, leaving container creation to AbstractUserCriteriaViewModel.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "LastEditedAvailableCriteriaViewModel")]
    class LastEditedCriteriaViewModel : AbstractUserCriteriaViewModel, ILastEditedCriteriaViewModel
    {
        public override Type TypeDto => typeof(EditedCriteriaDto);
        public LastEditedCriteriaViewModel(IUserCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc, input)
        {
            // Item-change monitoring is switched on here, as in the created and deleted variants.
            MonitorCriteriaItemChange = true;
            Criteria = new EditedCriteriaDto();
        }
    }
}
