/*
 * Declares the contracts the explorer grid view relies on: the dependency bundle for the grid
 * itself, the row view model contracts, and one dependency bundle per column kind. The grid bundle
 * supplies a messenger, a view-not-found handler, a column factory, an image-list factory and
 * factories that turn typed input objects into instance, folder, set and document rows, plus a
 * view-content unit of work. A row exposes its Id together with column data and cell values. Each
 * column bundle carries a single CreateCellValue factory, so a column builds its cells through
 * that one delegate.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Serilog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Data;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Dependency bundle for the grid view model, marked with the aggregate-service attribute in
    /// PerCall scope. Every member is a service or a factory delegate rather than data.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IGridViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewNotFoundExceptionHandler ViewNotFoundExceptionHandler { get; set; }

        IColumnFactory ColumnFactory { get; set; }

        /// <summary>
        /// Each row kind has its own input type and factory, and each call of the delegate yields a
        /// fresh row view model built from that input.
        /// </summary>
        public Func<InstanceRowItemViewModelInput, IInstanceRowItemViewModel> CreateInstanceRowItemViewModel { get; set; }

        public Func<FolderRowItemViewModelInput, IFolderRowItemViewModel> CreateFolderRowItemViewModel { get; set; }

        public Func<SetRowItemViewModelInput, ISetRowItemViewModel> CreateSetRowItemViewModel { get; set; }

        public Func<DocumentRowItemViewModelInput, IDocumentRowItemViewModel> CreateDocumentRowItemViewModel { get; set; }

        /// <summary>
        /// Image list creation is also a factory keyed by an input object, not a shared instance.
        /// </summary>
        public Func<SystemImageListInput, ISystemImageList> SystemImageList { get; set; }

        /// <summary>
        /// The unit of work comes wrapped in Owned, so whoever invokes this factory holds the
        /// resulting instance and controls when it is released.
        /// </summary>
        public Func<GetViewContentUowInput, Owned<IGetViewContentUow>> GetViewContentUow { get; set; }
    }


    /// <summary>
    /// Shared contract for all grid rows. Id is settable, while the two lists have no setter:
    /// callers cannot replace a list, though IList still lets them change its contents.
    /// </summary>
    public interface IRowItemViewModel : IViewModel
    {
        long Id { get; set; }

        /// <summary>
        /// Raw subitem DTOs for the row's columns.
        /// </summary>
        public IList<RowSubitemDto> ColumnData { get; }

        /// <summary>
        /// Cell value objects for the row, of the kinds produced by the column bundles below.
        /// </summary>
        public IList<ICellValue> CellValue { get; }
    }


    /// <summary>
    /// Set rows add two read-only identifiers on top of the common row contract.
    /// </summary>
    public interface ISetRowItemViewModel : IRowItemViewModel
    {
        long InstanceId { get; }

        long FolderId { get; }
    }


    /// <summary>
    /// Each column bundle below follows this same pattern: the aggregate-service attribute in
    /// PerCall scope and one CreateCellValue factory. Most build simple text cells from
    /// SimpleTextCellValueInput.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface INameColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface ISourceNameColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IVersionColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface ITemplateColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IMajorVersionColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IMinorVersionColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IReferenceVersionColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IStageColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    /// <summary>
    /// The version date column builds date cells rather than text cells.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IVersionDateColumnViewModelAggregateService
    {
        public Func<DateCellValueInput, IDateCellValue> CreateCellValue { get; set; }
    }


    /// <summary>
    /// The stage date column also builds date cells.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IStageDateColumnViewModelAggregateService
    {
        public Func<DateCellValueInput, IDateCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IInstanceColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IIdColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IInstanceIdColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IIdlGroupColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IPathColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IReferenceColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    /// <summary>
    /// The icon column is the only one whose factory takes IconCelllValueInput and returns icon
    /// cells.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IIconColumnViewModelAggregateService
    {
        public Func<IconCelllValueInput, IIconCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IParentFolderIdColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IIntentColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IIntentPrefixColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IIntentPathColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IIntentReferencePrefixColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface INumberingSystemColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface ISupersededColumnViewModelAggregateService
    {
        public Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
    }


    /// <summary>
    /// The keyword column builds keyword cells from KeywordCellValueInput.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IKeywordColumnViewModelAggregateService
    {
        public Func<KeywordCellValueInput, IKeywordCellValue> CreateCellValue { get; set; }
    }


    /// <summary>
    /// Because it also implements the WPF IValueConverter, a keyword column view model can act as a
    /// binding converter with Convert and ConvertBack, besides serving as a grid column with a
    /// DisplayName.
    /// </summary>
    public interface IKeywordColumnViewModel : IGridColumnViewModel, IValueConverter
    {
        string DisplayName { get; }
    }
}
