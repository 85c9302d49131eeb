using System;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// The criteria the search criteria page can hold, one kind per search criteria DTO. The keys
    /// they are registered under are the names of those DTOs.
    /// </summary>
    public enum CriteriaType
    {
        CreatedCriteriaDto,
        DeletedCriteriaDto,
        EditedCriteriaDto,
        FilenameCriteriaDto,
        FileTypeCriteriaDto,
        IDLGroupCriteriaDto,
        IntentCriteriaDto,
        KeywordCriteriaDto,
        MajorVersionCriteriaDto,
        MinorVersionCriteriaDto,
        NumberingSystemCriteriaDto,
        PathCriteriaDto,
        ReferenceCriteriaDto,
        SourceCriteriaDto,
        SourceNameCriteriaDto,
        TemplateCriteriaDto,
        VersionDateCriteriaDto,
    }

    /// <summary>
    /// The entries of the available criteria list; each one adds its criteria to the search.
    /// </summary>
    public interface IAvailabilityPathCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface IAvailabilityAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface ICreatedAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface IDeletedAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface IFilenameAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface IFolderPathAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface IIdlGroupAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface IIntentAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface IKeywordAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface ILastEditedAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface IMajorVersionAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface IMinorVersionAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface INumberingSystemAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface IReferenceAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface ISourceAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface ISourceNameAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface ITemplateAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface ITypeAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    public interface IVersionDateAvailableCriteriaViewModel : IAvailableCriteriaViewModel
    {
    }

    /// <summary>
    /// The criteria of a search, one per kind.
    /// </summary>
    public interface IAvailabilityCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface ICreatedCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface IDeletedCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface IFilenameCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface IFolderPathCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface IIdlGroupCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface IIntentCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface IKeywordCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface ILastEditedCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface IMajorVersionCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface IMinorVersionCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface INumberingSystemCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface IReferencesCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface ISourceCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface ISourceNameCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface ITemplateCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface ITypeCriteriaViewModel : ICriteriaViewModel
    {
    }

    public interface IVersionDateCriteriaViewModel : ICriteriaViewModel
    {
    }

    /// <summary>
    /// The containers of a conjunction. Those whose class does not name ICriteriaContainerDtoProvider
    /// get it here, so the criteria reads and writes their DTOs.
    /// </summary>
    public interface IAvailabilityCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface IDateTimeCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface IIdlGroupCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface IIntentCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface IKeywordCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface INumberingSystemCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface ISourceCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface ITemplateCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface ITextCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface ITypeCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface IUserCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface IVersionCriteriaContainerViewModel : ICriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
    }

    public interface IOrCriteriaContainerViewModel : ICriteriaContainerViewModel
    {
    }

    public interface IXCriteriaContainerViewModel : ICriteriaContainerViewModel
    {
    }

    /// <summary>
    /// The items of the containers.
    /// </summary>
    public interface IAvailabilityCriteriaItemViewModel : ICriteriaItemViewModel<IAvailabilityViewModel>, ICriteriaItemDtoProvider
    {
    }

    public interface ISourceCriteriaItemViewModel : ICriteriaItemViewModel<DocumentSource>, ICriteriaItemDtoProvider
    {
    }

    public interface IOrCriteriaItemViewModel : ICriteriaItemViewModel<bool>
    {
    }

    public interface ISelectedOrCriteriaItemViewModel : ICriteriaItemViewModel<bool>
    {
    }

    public interface IXCriteriaItemViewModel : ICriteriaItemViewModel<object>
    {
    }
}
