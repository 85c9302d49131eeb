/*
 * Gathers into one injectable interface what a view model for selecting folder keyword values
 * consumes: the view mediator and messenger, paired factories for a message box view model and
 * view, a keywords view model factory, and factories for its get and post units of work.
 */
using System;
using System.Windows;
using Autofac.Extras.Bootstrap;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Per-dependency scope means each consumer resolving this interface receives its own instance.
    /// </summary>
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.PerDependency)]
    internal interface ISelectFolderKeywordValuesActionViewModelAggregateService
    {
        IViewMediator ViewMediator { get; set; }

        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<MessageBoxViewModelInput, IMessageBoxViewModel> CreateMessageBoxViewModel { get; set; }

        Func<MessageBoxViewInput, IMessageBoxView> CreateMessageBoxView { get; set; }

        Func<KeywordsViewModelInput, IKeywordsViewModel> CreateKeywordsViewModel { get; set; }

        /// <summary>
        /// Each call builds a unit from its input and wraps it in Owned, leaving that unit's
        /// lifetime with the caller.
        /// </summary>
        Func<GetSelectFolderKeywordValuesUowInput, Owned<IGetSelectFolderKeywordValuesUow>> GetSelectFolderKeywordValuesUow { get; set; }

        Func<PostSelectFolderKeywordValuesUowInput, Owned<IPostSelectFolderKeywordValuesUow>> PostSelectFolderKeywordValuesUow { get; set; }
    }
}
