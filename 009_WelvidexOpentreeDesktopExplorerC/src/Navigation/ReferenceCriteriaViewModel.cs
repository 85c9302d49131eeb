/*
 * Text-based criterion registered as ReferenceAvailableCriteriaViewModel whose DTO is
 * ReferenceCriteriaDto; AbstractTextCriteriaViewModel supplies the containers.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "ReferenceAvailableCriteriaViewModel")]
    class ReferenceCriteriaViewModel : AbstractTextCriteriaViewModel, IReferencesCriteriaViewModel
    {
        public override Type TypeDto => typeof(ReferenceCriteriaDto);
        public ReferenceCriteriaViewModel(ITextCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc, input)
        {
            // This constructor does not set MonitorCriteriaItemChange, unlike the user-based
            // variants.
            Criteria = new ReferenceCriteriaDto();
        }
    }
}
