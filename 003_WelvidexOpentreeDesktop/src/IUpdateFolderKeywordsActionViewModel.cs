/*
 * Declares the folder keywords action in three parts: five small aggregates that each hand the
 * core model to one folder keyword unit of work, the public view model contract that exposes the
 * keywords, and a transient aggregate for that view model. The view model aggregate carries a view
 * mediator, the application messenger, keyword and message box factories, and factories for the
 * same five units of work. The set mirrors the document keywords aggregate, with folder input and
 * unit of work types in place of the document ones.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using System;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// These five unit of work aggregates differ only in name. Each carries just the core model,
    /// and none sets an instance scope, unlike the view model aggregate below.
    /// </summary>
    [IocAggregateService]
    internal interface IUpdateFolderKeywordsActionAddPatchUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }

    [IocAggregateService]
    internal interface IUpdateFolderKeywordsActionDeletePatchUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }

    [IocAggregateService]
    internal interface IUpdateFolderKeywordsActionGetUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }

    [IocAggregateService]
    internal interface IUpdateFolderKeywordsActionPostUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }

    [IocAggregateService]
    internal interface IUpdateFolderKeywordsActionUpdatePatchUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }

    public interface IUpdateFolderKeywordsActionViewModel : IActionViewModel
    {
        IKeywordsViewModel Keywords { get; }
    }

    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Transient)]
    internal interface IUpdateFolderKeywordsActionViewModelAggregateService
    {
        IViewMediator ViewMediator { get; set; }

        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<KeywordsViewModelInput, IKeywordsViewModel> CreateKeywordsViewModel { get; set; }

        Func<MessageBoxViewModelInput, IMessageBoxViewModel> CreateMessageBoxViewModel { get; set; }

        Func<MessageBoxViewInput, IMessageBoxView> CreateMessageBoxView { get; set; }

        Func<UpdateFolderKeywordsActionGetUowInput, Owned<IUpdateFolderKeywordsActionGetUow>>
            UpdateFolderKeywordsActionGetUow { get; set; }

        Func<UpdateFolderKeywordsActionPostUowInput, Owned<IUpdateFolderKeywordsActionPostUow>>
            UpdateFolderKeywordsActionPostUow { get; set; }

        Func<UpdateFolderKeywordsActionAddPatchUowInput, Owned<IUpdateFolderKeywordsActionAddPatchUow>>
            UpdateFolderKeywordsActionAddPatchUow { get; set; }

        Func<UpdateFolderKeywordsActionDeletePatchUowInput, Owned<IUpdateFolderKeywordsActionDeletePatchUow>>
            UpdateFolderKeywordsActionDeletePatchUow { get; set; }

        Func<UpdateFolderKeywordsActionUpdatePatchUowInput, Owned<IUpdateFolderKeywordsActionUpdatePatchUow>>
            UpdateFolderKeywordsActionUpdatePatchUow { get; set; }
    }
}
