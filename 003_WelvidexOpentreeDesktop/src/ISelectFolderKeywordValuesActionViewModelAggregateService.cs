/*
 * Dependencies of the folder keyword values action. A get and a post unit of work, each in Owned,
 * load and submit the values, and a factory builds the keywords view model.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISelectFolderKeywordValuesActionViewModelAggregateService
    {
        IViewMediator ViewMediator { get; set; }

        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Message boxes take two factories, one for the view model and one for the view, and the
        /// ViewMediator is also supplied.
        /// </summary>
        Func<MessageBoxViewModelInput, IMessageBoxViewModel> CreateMessageBoxViewModel { get; set; }

        Func<MessageBoxViewInput, IMessageBoxView> CreateMessageBoxView { get; set; }

        Func<KeywordsViewModelInput, IKeywordsViewModel> CreateKeywordsViewModel { get; set; }

        Func<GetSelectFolderKeywordValuesUowInput, Owned<IGetSelectFolderKeywordValuesUow>> GetSelectFolderKeywordValuesUow { get; set; }

        Func<PostSelectFolderKeywordValuesUowInput, Owned<IPostSelectFolderKeywordValuesUow>> PostSelectFolderKeywordValuesUow { get; set; }
    }
}
