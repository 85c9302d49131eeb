/*
 * Text-based criterion registered as SourceNameAvailableCriteriaViewModel whose DTO is
 * SourceNameCriteriaDto; AbstractTextCriteriaViewModel supplies the containers.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "SourceNameAvailableCriteriaViewModel")]
    class SourceNameCriteriaViewModel : AbstractTextCriteriaViewModel, ISourceNameCriteriaViewModel
    {
        public override Type TypeDto => typeof(SourceNameCriteriaDto);
        public SourceNameCriteriaViewModel(ITextCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc, input)
        {
            // This constructor does not set MonitorCriteriaItemChange, unlike the user-based
            // variants.
            Criteria = new SourceNameCriteriaDto();
        }
    }
}
