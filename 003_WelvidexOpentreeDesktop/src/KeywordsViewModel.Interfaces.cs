/*
 * Pairs the keywords view model contract with the aggregate service that feeds it. The view model
 * holds an observable list of keyword view models and reports through AllMandatorySet as a single
 * bool. The aggregate supplies the factory that creates each keyword view model from a
 * KeywordViewModelInput.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    public interface IKeywordsViewModel : IViewModel, INotifyPropertyChanged
    {
        ObservableCollection<IKeywordViewModel> Keywords { get; }
        Task Initialise();

        bool AllMandatorySet();
    }

    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IKeywordsViewModelAggregateService
    {
        Func<KeywordViewModelInput, IKeywordViewModel> CreateKeywordViewModel { get; set; }
    }
}
