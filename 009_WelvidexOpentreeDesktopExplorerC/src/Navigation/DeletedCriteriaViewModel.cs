/*
 * Registers a user-based criterion under the key DeletedAvailableCriteriaViewModel with
 * DeletedCriteriaDto as its DTO, leaving container creation to AbstractUserCriteriaViewModel.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "DeletedAvailableCriteriaViewModel")]
    class DeletedCriteriaViewModel : AbstractUserCriteriaViewModel, IDeletedCriteriaViewModel
    {
        public override Type TypeDto => typeof(DeletedCriteriaDto);
        public DeletedCriteriaViewModel(IUserCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc, input)
        {
            // Item-change monitoring is switched on here, as in the created and last-edited
            // variants.
            MonitorCriteriaItemChange = true;
            Criteria = new DeletedCriteriaDto();
        }
    }
}
