/*
 * Gathers settable factory delegates, one per grid column kind, each turning a column-specific
 * input type into that column's view model interface. The attribute tags the interface as a
 * SingleInstanceNoScope aggregate service, the same scope as the per-column cell services in
 * GridView. Code holding this interface can build a column by picking the matching delegate and
 * passing its input. Nothing in the interface orders the calls or shares state between the
 * delegates, so each factory can be called on its own.
 */
namespace Welvidex.Opentree.Desktop
{
  using Autofac.Extras.Bootstrap;
  using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
  using System;

  /// <summary>
  /// Most column kinds built below also have a same-named GridView aggregate service holding that
  /// column's cell value factory, such as INameColumnViewModelAggregateService for the name column.
  /// </summary>
  [IocAggregateService(AggregateServiceInstanceScope.SingleInstanceNoScope)]
  internal interface IColumnFactoryAggregateService
  {
    public Func<IconColumnViewModelInput, IIconColumnViewModel> CreateIconColumnViewModel { get; set; }

    /// <summary>
    /// Availability is the one column whose matching cell service builds IAvailabilityCellValue
    /// from AvailabilityCellValueInput, rather than a text, date or filesize cell.
    /// </summary>
    public Func<AvailabilityColumnViewModelInput, IAvailabilityColumnViewModel> CreateAvailabilityColumnViewModel { get; set; }

    /// <summary>
    /// Unlike its neighbours, this delegate returns IDescriptionViewModel; the matching cell
    /// service is IDescriptionColumnViewModelAggregateService, which builds simple text cells.
    /// </summary>
    public Func<DescriptionColumnViewModelInput, IDescriptionViewModel> CreateDescriptionColumnViewModel { get; set; }

    public Func<FileTypeColumnViewModelInput, IFileTypeColumnViewModel> CreateFileTypeColumnViewModel { get; set; }

    public Func<NameColumnViewModelInput, INameColumnViewModel> CreateNameColumnViewModel { get; set; }

    public Func<ReferenceColumnViewModelInput, IReferenceColumnViewModel> CreateReferenceColumnViewModel { get; set; }

    public Func<CreatorColumnViewModelInput, ICreatorColumnViewModel> CreateCreatorColumnViewModel { get; set; }

    /// <summary>
    /// Date columns such as CreatorDate, EditorDate, CheckedOutDate, VersionDate, StageDate and
    /// CoordinatorDate have cell services that build IDateCellValue from DateCellValueInput.
    /// </summary>
    public Func<CreatorDateColumnViewModelInput, ICreatorDateColumnViewModel> CreateCreatorDateColumnViewModel { get; set; }

    public Func<EditorColumnViewModelInput, IEditorColumnViewModel> CreateEditorColumnViewModel { get; set; }

    public Func<EditorDateColumnViewModelInput, IEditorDateColumnViewModel> CreateEditorDateColumnViewModel { get; set; }

    /// <summary>
    /// CheckedOutByUserId, CheckedOutBy and CheckedOutOn have simple text cell services, while
    /// CheckedOutDate's builds an IDateCellValue.
    /// </summary>
    public Func<CheckedOutByUserIdColumnViewModelInput, ICheckedOutByUserIdColumnViewModel> CreateCheckedOutByUserIdColumnViewModel { get; set; }

    public Func<CheckedOutByColumnViewModelInput, ICheckedOutByColumnViewModel> CreateCheckedOutByColumnViewModel { get; set; }

    public Func<CheckedOutDateColumnViewModelInput, ICheckedOutDateColumnViewModel> CreateCheckedOutDateColumnViewModel { get; set; }

    public Func<CheckedOutOnColumnViewModelInput, ICheckedOutOnColumnViewModel> CreateCheckedOutOnColumnViewModel { get; set; }

    /// <summary>
    /// Version, MajorVersion, MinorVersion and ReferenceVersion have simple text cell services;
    /// only VersionDate's builds a date cell.
    /// </summary>
    public Func<VersionColumnViewModelInput, IVersionColumnViewModel> CreateVersionColumnViewModel { get; set; }

    public Func<VersionDateColumnViewModelInput, IVersionDateColumnViewModel> CreateVersionDateColumnViewModel { get; set; }

    public Func<StageColumnViewModelInput, IStageColumnViewModel> CreateStageColumnViewModel { get; set; }

    public Func<StageDateColumnViewModelInput, IStageDateColumnViewModel> CreateStageDateColumnViewModel { get; set; }

    public Func<IntentColumnViewModelInput, IIntentColumnViewModel> CreateIntentColumnViewModel { get; set; }

    public Func<IntentPathColumnViewModelInput, IIntentPathColumnViewModel> CreateIntentPathColumnViewModel { get; set; }

    public Func<PathColumnViewModelInput, IPathColumnViewModel> CreatePathColumnViewModel { get; set; }

    /// <summary>
    /// This delegate is named CreateIDColumnViewModel with uppercase ID, while its input, result
    /// and cell service types spell it Id.
    /// </summary>
    public Func<IdColumnViewModelInput, IIdColumnViewModel> CreateIDColumnViewModel { get; set; }

    public Func<TemplateColumnViewModelInput, ITemplateColumnViewModel> CreateTemplateColumnViewModel { get; set; }

    public Func<MajorVersionColumnViewModelInput, IMajorVersionColumnViewModel> CreateMajorVersionColumnViewModel { get; set; }

    public Func<MinorVersionColumnViewModelInput, IMinorVersionColumnViewModel> CreateMinorVersionColumnViewModel { get; set; }

    public Func<SourceNameColumnViewModelInput, ISourceNameColumnViewModel> CreateSourceNameColumnViewModel { get; set; }

    public Func<IdlGroupColumnViewModelInput, IIdlGroupColumnViewModel> CreateIdlGroupColumnViewModel { get; set; }

    public Func<NumberingSystemColumnViewModelInput, INumberingSystemColumnViewModel> CreateNumberingSystemColumnViewModel { get; set; }

    /// <summary>
    /// Creator and editor each get email, forename, initials and surname columns below, and each of
    /// those has a simple text cell service.
    /// </summary>
    public Func<CreatorEmailColumnViewModelInput, ICreatorEmailColumnViewModel> CreateCreatorEmailColumnViewModel { get; set; }

    public Func<CreatorForenameColumnViewModelInput, ICreatorForenameColumnViewModel> CreateCreatorForenameColumnViewModel { get; set; }

    public Func<CreatorInitialsColumnViewModelInput, ICreatorInitialsColumnViewModel> CreateCreatorInitialsColumnViewModel { get; set; }

    public Func<CreatorSurnameColumnViewModelInput, ICreatorSurnameColumnViewModel> CreateCreatorSurnameColumnViewModel { get; set; }

    public Func<EditorEmailColumnViewModelInput, IEditorEmailColumnViewModel> CreateEditorEmailColumnViewModel { get; set; }

    public Func<EditorForenameColumnViewModelInput, IEditorForenameColumnViewModel> CreateEditorForenameColumnViewModel { get; set; }

    public Func<EditorInitialsColumnViewModelInput, IEditorInitialsColumnViewModel> CreateEditorInitialsColumnViewModel { get; set; }

    public Func<EditorSurnameColumnViewModelInput, IEditorSurnameColumnViewModel> CreateEditorSurnameColumnViewModel { get; set; }

    /// <summary>
    /// The folder alias, description, prefix and reference prefix columns, along with intent prefix
    /// and reference prefix, all have simple text cell services.
    /// </summary>
    public Func<FolderAliasColumnViewModelInput, IFolderAliasColumnViewModel> CreateFolderAliasColumnViewModel { get; set; }

    public Func<FolderDescriptionColumnViewModelInput, IFolderDescriptionColumnViewModel> CreateFolderDescriptionColumnViewModel { get; set; }

    public Func<FolderPrefixColumnViewModelInput, IFolderPrefixColumnViewModel> CreateFolderPrefixColumnViewModel { get; set; }

    public Func<FolderReferencePrefixColumnViewModelInput, IFolderReferencePrefixColumnViewModel> CreateFolderReferencePrefixColumnViewModel { get; set; }

    public Func<IntentPrefixColumnViewModelInput, IIntentPrefixColumnViewModel> CreateIntentPrefixColumnViewModel { get; set; }

    public Func<IntentReferencePrefixColumnViewModelInput, IIntentReferencePrefixColumnViewModel> CreateIntentReferencePrefixColumnViewModel { get; set; }

    public Func<ReferenceVersionColumnViewModelInput, IReferenceVersionColumnViewModel> CreateReferenceVersionColumnViewModel { get; set; }

    public Func<SupersededColumnViewModelInput, ISupersededColumnViewModel> CreateSupersededColumnViewModel { get; set; }

    public Func<ContextColumnViewModelInput, IContextColumnViewModel> CreateContextColumnViewModel { get; set; }

    public Func<InstanceColumnViewModelInput, IInstanceColumnViewModel> CreateInstanceColumnViewModel { get; set; }

    public Func<CoordinatorColumnViewModelInput, ICoordinatorColumnViewModel> CreateCoordinatorColumnViewModel { get; set; }

    public Func<CoordinatorDateColumnViewModelInput, ICoordinatorDateColumnViewModel> CreateCoordinatorDateColumnViewModel { get; set; }

    /// <summary>
    /// LiveFileSize is the only column here whose cell service builds IFilesizeCellValue;
    /// IFilesizeColumnViewModelAggregateService has the same factory shape but no delegate in this
    /// interface.
    /// </summary>
    public Func<LiveFileSizeColumnViewModelInput, ILiveFileSizeColumnViewModel> CreateLiveFileSizeColumnViewModel { get; set; }

    /// <summary>
    /// InstanceId and ParentFolderId, like Id, have simple text cell services rather than a numeric
    /// cell type.
    /// </summary>
    public Func<InstanceIdColumnViewModelInput, IInstanceIdColumnViewModel> CreateInstanceIdColumnViewModel { get; set; }

    public Func<ParentFolderIdColumnViewModelInput, IParentFolderIdColumnViewModel> CreateParentFolderIdColumnViewModel { get; set; }

    public Func<KeywordColumnViewModelInput, IKeywordColumnViewModel> CreateKeywordColumnViewModel { get; set; }
  }
}
