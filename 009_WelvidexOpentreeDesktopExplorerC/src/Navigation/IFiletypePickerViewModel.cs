/*
 * File-type picker whose value is a CriteriaItemValueDto. The choices come from an owned
 * GetFileTypeCriteriaItemsUow built by the bundle's factory.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface IFiletypePickerViewModel : ICriteriaPicker<CriteriaItemValueDto>
    {
        IList<IEmptyTextCriteriaItemDisplayValueViewModel> AvailableFileTypeItems { get; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IFiletypePickerViewModelAggregateService
    {
        Func<GetFileTypeCriteriaItemsUowInput, Owned<IGetFileTypeCriteriaItemsUow>> GetFileTypeCriteriaItemsUow { get; set; }
    }
}
