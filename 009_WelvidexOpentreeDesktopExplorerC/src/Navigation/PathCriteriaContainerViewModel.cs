/*
 * Defines the input bundle and the view model for the folder-path criteria container. The
 * constructor checks its input and creates a folder criteria item that also serves as the base
 * CriteriaItem. It then subscribes to three messenger messages, each registered with the view id,
 * and finally initializes the mode to In. SetDto restores the mode and the item from saved
 * conjunction DTOs and broadcasts the restored mode. ToDto rebuilds the DTO from the current state
 * and passes it through the base SetDtoValues.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;

    /// <summary>
    /// Immutable constructor arguments: an empty view id, a null conjunction or a null connection
    /// throws ArgumentNullException, while the cancellation token is stored as given.
    /// </summary>
    public class PathCriteriaContainerViewModelInput
    {
        public IConjunctionViewModel Conjunction
        {
            get;
        }

        public Guid ViewId
        {
            get;
        }

        public IClusterModel Connection
        {
            get;
        }

        public CancellationToken CancellationToken
        {
            get;
        }

        public PathCriteriaContainerViewModelInput(IConjunctionViewModel conjunction, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));
            this.ViewId = viewId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PathCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, ICriteriaContainerDtoProvider, IPathCriteriaContainerViewModel
    {
        private readonly IPathCriteriaContainerViewModelAggregateService _ioc;
        private readonly PathCriteriaContainerViewModelInput _input;

        /// <summary>
        /// Typed handle on the same object that is assigned to CriteriaItem, so folder-specific
        /// members are reachable without a cast.
        /// </summary>
        public IFolderCriteriaItemViewModel FolderPathCriteria
        {
            get;
        }

        public PathCriteriaContainerViewModel(IPathCriteriaContainerViewModelAggregateService ioc, PathCriteriaContainerViewModelInput input)
            : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // The item receives the view id and this container as owner; assigning it to
            // CriteriaItem next makes it the item that ToDto and SetDto serialize.
            this.FolderPathCriteria = this._ioc.CreateFolderCriteriaItemViewModel(new FolderCriteriaItemViewModelInput(this._input.ViewId, this));
            this.CriteriaItem = this.FolderPathCriteria;
           
            // Searching the folder itself: set In mode first, then send RunSearchMessage. The
            // search must run after the mode change so it reads the new mode.
            this._ioc.ApplicationMessenger.Register<SearchFolderModeInMessage>(this, this._input.ViewId, true, (n) =>
            {
                this.CurrentMode.ModeEnum = FolderMode.In;
                this._ioc.ApplicationMessenger.Send(new RunSearchMessage(true), this._input.ViewId);
            });

            // Searching in subfolders: InSubfolders mode is set before the rerun, for the same ordering
            // reason.
            this._ioc.ApplicationMessenger.Register<SearchFolderInSubfoldersMessage>(this, this._input.ViewId, true, (n) =>
            {
                this.CurrentMode.ModeEnum = FolderMode.InSubfolders;
                this._ioc.ApplicationMessenger.Send(new RunSearchMessage(true), this._input.ViewId);
            });

            // Clearing the panel only resets the mode to In; it does not start a search.
            this._ioc.ApplicationMessenger.Register<ClearSearchCriteriaPanelMessage>(this, this._input.ViewId, true, (n) =>
            {
                this.CurrentMode.ModeEnum = FolderMode.In;
            });

            // The starting mode is In, which is also the mode that ClearSearchCriteriaPanelMessage
            // restores.
            this.Initialize(FolderMode.In);
        }

        public void SetDto(IEnumerable<ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new System.ArgumentNullException(nameof(conjunctionDtos));
            }

            // Picks the first conjunction holding any PathCriteriaContainerDto, then the first
            // such container inside that conjunction.
            var conjunctionDto = conjunctionDtos.FirstOrDefault(c => c.CriteriaContainers.Any(e => e is PathCriteriaContainerDto));
            var criteriaContainerDto = conjunctionDto.CriteriaContainers.OfType<PathCriteriaContainerDto>().First();
            // The mode comes straight from the DTO, then the item state is restored, and last
            // FolderModeMessage sends the same mode to handlers registered on this view id.
            this.CurrentMode.ModeEnum = criteriaContainerDto.CurrentMode;
            (this.CriteriaItem as ICriteriaItemDtoProvider).SetDto(criteriaContainerDto.CriteriaItem);
            this._ioc.ApplicationMessenger.Send(new FolderModeMessage(criteriaContainerDto.CurrentMode), this._input.ViewId);
        }

        public CriteriaContainerDto ToDto()
        {
            // ModeEnum is cast back to FolderMode, and the item serializes itself through
            // ICriteriaItemDtoProvider.
            var pathCriteriaContainerDto = new PathCriteriaContainerDto
            {
                CurrentMode = (FolderMode)this.CurrentMode.ModeEnum,
                CriteriaItem = (this.CriteriaItem as ICriteriaItemDtoProvider).ToDto()
            };

            // The typed DTO goes through the base class's SetDtoValues, and its result is what
            // callers receive.
            return this.SetDtoValues(pathCriteriaContainerDto);
        }
    }
}
