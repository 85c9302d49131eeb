/*
 * Defines the input and the view model for the source criteria container. The constructor creates
 * a source criteria item owned by this container and initializes the mode to Local. SetDto takes
 * the first SourceCriteriaContainerDto found across the saved conjunctions, or an empty one if
 * there is none. It re-initializes the mode from that DTO and hands the item DTO to the criteria
 * item. ToDto builds the DTO back from the current mode and item.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;

    /// <summary>
    /// Unlike the other inputs here, Conjunction has a public setter; the constructor still rejects
    /// a null conjunction and an empty view id with ArgumentNullException.
    /// </summary>
    public class SourceCriteriaContainerViewModelInput
    {
        public IConjunctionViewModel Conjunction
        {
            get;
            set;
        }

        public Guid ViewId
        {
            get;
        }

        public SourceCriteriaContainerViewModelInput(IConjunctionViewModel conjunction, Guid viewId)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.ViewId = viewId;
            this.Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));
        }
    }

    [IocType]
    internal class SourceCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, ICriteriaContainerDtoProvider, ISourceCriteriaContainerViewModel
    {
        private readonly ISourceCriteriaContainerViewModelAggregateService _ioc;
        private readonly SourceCriteriaContainerViewModelInput _input;

        public SourceCriteriaContainerViewModel(ISourceCriteriaContainerViewModelAggregateService ioc, SourceCriteriaContainerViewModelInput input)
            : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
            // The item input carries only this container; no view id, connection or token is
            // passed on.
            this.CriteriaItem = this._ioc.CreateSourceCriteriaItemViewModel(new SourceCriteriaItemViewModelInput(this));
            this.Initialize(SourceMode.Local);
        }

        public void SetDto(IEnumerable<ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new System.ArgumentNullException(nameof(conjunctionDtos));
            }

            // When no conjunction holds a source container, a new DTO with an empty item is used,
            // so re-initialization and the item update still run.
            var sourceCriteriaContainerDto = FindSearchCriteriaContainerFromConjunction(conjunctionDtos) ?? new SourceCriteriaContainerDto
            {
                CriteriaItem = new SourceCriteriaItemDto()
            };

            this.Initialize(sourceCriteriaContainerDto.CurrentMode);

            (this.CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(sourceCriteriaContainerDto.CriteriaItem);
        }

        /// <summary>
        /// Scans conjunctions in order and returns the first SourceCriteriaContainerDto, or null if
        /// none holds one; for conjunctions A without one and B and C each with one, it returns
        /// B's.
        /// </summary>
        private static SourceCriteriaContainerDto FindSearchCriteriaContainerFromConjunction(IEnumerable<ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new System.ArgumentNullException(nameof(conjunctionDtos));
            }

            foreach (var conjunctionDto in conjunctionDtos)
            {
                var searchCriteria = conjunctionDto.CriteriaContainers.FirstOrDefault(x => x is SourceCriteriaContainerDto) as SourceCriteriaContainerDto;
                if (searchCriteria != null)
                {
                    return searchCriteria;
                }
            }

            return null;
        }

        public CriteriaContainerDto ToDto()
        {
            var sourceCriteriaContainerDto = new SourceCriteriaContainerDto
            {
                CurrentMode = (SourceMode)this.CurrentMode.ModeEnum,
                CriteriaItem = (this.CriteriaItem as ICriteriaItemDtoProvider).ToDto()
            };

            return this.SetDtoValues(sourceCriteriaContainerDto);
        }
    }
}
