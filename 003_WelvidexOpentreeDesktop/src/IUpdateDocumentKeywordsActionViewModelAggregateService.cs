/*
 * Collects the dependencies of the document keywords action view model into one transient
 * aggregate. It holds a view mediator, the application messenger, and factories for keyword and
 * message box view models and views. It also holds factories for five keyword units of work: get,
 * post, and add, delete and update patches. Each unit of work factory takes its own input type and
 * returns the unit of work wrapped in Owned.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using System;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Transient)]
    internal interface IUpdateDocumentKeywordsActionViewModelAggregateService
    {
        IViewMediator ViewMediator { get; set; }

        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<KeywordsViewModelInput, IKeywordsViewModel> CreateKeywordsViewModel { get; set; }

        /// <summary>
        /// The message box view model and its view come from separate factories, each with its own
        /// input type.
        /// </summary>
        Func<MessageBoxViewModelInput, IMessageBoxViewModel> CreateMessageBoxViewModel { get; set; }

        Func<MessageBoxViewInput, IMessageBoxView> CreateMessageBoxView { get; set; }

        Func<UpdateDocumentKeywordsActionGetUowInput, Owned<IUpdateDocumentKeywordsActionGetUow>>
            UpdateDocumentKeywordsActionGetUow { get; set; }

        Func<UpdateDocumentKeywordsActionPostUowInput, Owned<IUpdateDocumentKeywordsActionPostUow>>
            UpdateDocumentKeywordsActionPostUow { get; set; }

        Func<UpdateDocumentKeywordsActionAddPatchUowInput, Owned<IUpdateDocumentKeywordsActionAddPatchUow>>
            UpdateDocumentKeywordsActionAddPatchUow { get; set; }

        Func<UpdateDocumentKeywordsActionDeletePatchUowInput, Owned<IUpdateDocumentKeywordsActionDeletePatchUow>>
            UpdateDocumentKeywordsActionDeletePatchUow { get; set; }

        Func<UpdateDocumentKeywordsActionUpdatePatchUowInput, Owned<IUpdateDocumentKeywordsActionUpdatePatchUow>>
            UpdateDocumentKeywordsActionUpdatePatchUow { get; set; }
    }
}
