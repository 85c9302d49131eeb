using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// One interface per grid column kind, so the column factory can resolve each kind on its own.
    /// </summary>
    public interface IDescriptionViewModel : IGridColumnViewModel
    {
    }

    public interface IAvailabilityColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICheckedOutByColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICheckedOutByUserIdColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICheckedOutDateColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICheckedOutOnColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IContextColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICoordinatorColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICoordinatorDateColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICreatorColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICreatorDateColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICreatorEmailColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICreatorForenameColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICreatorInitialsColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ICreatorSurnameColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IEditorColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IEditorDateColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IEditorEmailColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IEditorForenameColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IEditorInitialsColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IEditorSurnameColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IFileTypeColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IFolderAliasColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IFolderDescriptionColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IFolderPrefixColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IFolderReferencePrefixColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IIconColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IIdColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IIdlGroupColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IInstanceColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IInstanceIdColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IIntentColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IIntentPathColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IIntentPrefixColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IIntentReferencePrefixColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ILiveFileSizeColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IMajorVersionColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IMinorVersionColumnViewModel : IGridColumnViewModel
    {
    }

    public interface INameColumnViewModel : IGridColumnViewModel
    {
    }

    public interface INumberingSystemColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IParentFolderIdColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IPathColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IReferenceColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IReferenceVersionColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ISourceNameColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IStageColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IStageDateColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ISupersededColumnViewModel : IGridColumnViewModel
    {
    }

    public interface ITemplateColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IVersionColumnViewModel : IGridColumnViewModel
    {
    }

    public interface IVersionDateColumnViewModel : IGridColumnViewModel
    {
    }

    /// <summary>
    /// The cell values of the grid, one kind per way a column shows its value.
    /// </summary>
    public interface ISimpleTextCellValue : ICellValue
    {
    }

    public interface IDateCellValue : ICellValue
    {
    }

    public interface IFilesizeCellValue : ICellValue
    {
    }

    public interface IIconCellValue : ICellValue
    {
    }

    public interface IKeywordCellValue : ICellValue
    {
    }

    public interface IAvailabilityCellValue : ICellValue
    {
    }

    /// <summary>
    /// The icon cell takes nothing from the container beyond its input.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IIconCellValueAggregateService
    {
    }

    public interface IInstanceRowItemViewModel : IRowItemViewModel
    {
    }

    public interface IGetViewContentUow : IUnitOfWork<GetViewContentResponse>
    {
    }
}
