/*
 * Dependencies of the copy-folder keyword values action. A get and a post unit of work, each in
 * Owned, load and submit the values, and a factory builds the keywords view model.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISelectCopyFolderKeywordValuesActionViewModelAggregateService
    {
        IViewMediator ViewMediator { get; set; }

        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// A message box is built as a view model and a separate view; the ViewMediator is
        /// available to put the two together.
        /// </summary>
        Func<MessageBoxViewModelInput, IMessageBoxViewModel> CreateMessageBoxViewModel { get; set; }

        Func<MessageBoxViewInput, IMessageBoxView> CreateMessageBoxView { get; set; }

        Func<KeywordsViewModelInput, IKeywordsViewModel> CreateKeywordsViewModel { get; set; }

        Func<GetSelectCopyFolderKeywordValuesUowInput, Owned<IGetSelectCopyFolderKeywordValuesUow>> GetSelectCopyFolderKeywordValuesUow { get; set; }

        Func<PostSelectCopyFolderKeywordValuesUowInput, Owned<IPostSelectCopyFolderKeywordValuesUow>> PostSelectCopyFolderKeywordValuesUow { get; set; }
    }
}
