using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Quatator.Application;
using Welvidex.Quatator.Common;
namespace Welvidex.Quatator.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Search by last editing user. Its DTO type is EditedCriteriaDto.
    /// </summary>
    [IocType(Key = "LastEditedAvailableCriteriaViewModel")]
    class LastEditedCriteriaViewModel : AbstractUserCriteriaViewModel, ILastEditedCriteriaViewModel
    {
        public override Type TypeDto => typeof(EditedCriteriaDto);
        public LastEditedCriteriaViewModel(IUserCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc, input)
        {
            MonitorCriteriaItemChange = true;
            Criteria = new EditedCriteriaDto();
        }
    }
}
