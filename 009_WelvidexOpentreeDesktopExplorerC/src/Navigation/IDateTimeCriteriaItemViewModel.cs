/*
 * Single-date criterion. The value is a nullable DateTime, so no chosen date is null; the item
 * also converts to and from its DTO.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface IDateTimeCriteriaItemViewModel : ICriteriaItemDtoProvider, ICriteriaItemViewModel<DateTime?>
    {
        /// <summary>
        /// Unlike most item members, visibility here is settable from outside.
        /// </summary>
        bool IsVisible { get; set; }
    }
    

    [IocAggregateService]
    interface IDateTimeCriteriaItemViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
