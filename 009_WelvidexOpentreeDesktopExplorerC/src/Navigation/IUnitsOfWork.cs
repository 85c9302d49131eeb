using Microsoft.AspNetCore.Mvc;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// The units of work of the navigation tree, the saved searches and the search criteria. Each
    /// calls one Opentree service through the Desktop.Core API clients.
    /// </summary>
    public interface IExpandTreeNodeUow : IUnitOfWork<ExpandTreeNodeResponse>
    {
    }

    public interface INavigateTreeNodeUow : IUnitOfWork<NavigateToResponse>
    {
    }

    public interface INavigateToFavouriteUow : IUnitOfWork<NavigateToResponse>
    {
    }

    public interface IGotoPathUow : IUnitOfWork<NavigateToResponse>
    {
    }

    public interface IGetSavedSearchesUow : IUnitOfWork<GetSavedSearchesResponse>
    {
    }

    public interface IGetSearchFoldersUow : IUnitOfWork<GetSearchFoldersResponse>
    {
    }

    public interface IRunSavedSearchUow : IUnitOfWork<RunSavedSearchResponse>
    {
    }

    public interface ISaveNewSearchUow : IUnitOfWork<SaveNewSearchResponse>
    {
    }

    public interface IUpdateSearchUow : IUnitOfWork<ActionResult>
    {
    }

    public interface IRenameSavedSearchUow : IUnitOfWork<ActionResult>
    {
    }

    public interface IDeleteSavedSearchUow : IUnitOfWork<ActionResult>
    {
    }

    public interface IUpdateSearchCriteriaUow : IUnitOfWork<UpdateSearchCriteriaResponse>
    {
    }

    public interface IGetAvailableSearchCriteriaUow : IUnitOfWork<GetAvailableSearchCriteriaResponse>
    {
    }

    public interface IGetAvailabilityCriteriaItemsUow : IUnitOfWork<GetAvailabilityCriteriaItemsResponse>
    {
    }

    public interface IGetCreatedCriteriaItemsUow : IUnitOfWork<GetCreatedCriteriaItemsResponse>
    {
    }

    public interface IGetLastEditedCriteriaItemsUow : IUnitOfWork<GetLastEditedCriteriaItemsResponse>
    {
    }

    public interface IGetFileTypeCriteriaItemsUow : IUnitOfWork<GetFileTypeCriteriaItemsResponse>
    {
    }

    public interface IGetIdlGroupCriteriaItemsUow : IUnitOfWork<GetIdlGroupCriteriaItemsResponse>
    {
    }

    public interface IGetIntentCriteriaItemsUow : IUnitOfWork<GetIntentCriteriaItemsResponse>
    {
    }

    public interface IGetKeywordCriteriaItemsUow : IUnitOfWork<GetKeywordCriteriaItemsResponse>
    {
    }

    public interface IGetNumberingCriteriaItemsUow : IUnitOfWork<GetNumberingCriteriaItemsResponse>
    {
    }

    public interface IGetTemplateCriteriaItemsUow : IUnitOfWork<GetTemplateCriteriaItemsResponse>
    {
    }

    public interface IGetVersionCriteriaItemsUow : IUnitOfWork<GetVersionCriteriaItemsResponse>
    {
    }
}
