/*
 * Gathers the factories a keyword view model uses to build its value view models. There is one
 * factory each for text, date, single-value and multi-value, and each is created from its own
 * input type.
 */
using System;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unlike the home ribbon tab aggregate, this one sets InstanceScope to Instance on the
    /// attribute.
    /// </summary>
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IKeywordViewModelAggregateService
    {
        Func<TextKeywordValueViewModelInput, ITextKeywordValueViewModel> CreateTextKeywordValueViewModel { get; set; }
        Func<DateKeywordValueViewModelInput, IDateKeywordValueViewModel> CreateDateKeywordValueViewModel { get; set; }
        Func<MultiValueViewModelInput, IMultiValueViewModel> CreateMultiValueViewModel { get; set; }
        Func<SingleValueViewModelInput, ISingleValueViewModel> CreateSingleValueViewModel { get; set; }
    }
}
