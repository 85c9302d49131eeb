/*
 * Defines the input and the view model for the type criteria container, which maps to FileType
 * DTOs. The constructor gives a new type criteria item this container, the view id, the connection
 * and the token, then initializes the mode to FileTypeMode.Local. SetDto takes the first
 * FileTypeCriteriaContainerDto across the saved conjunctions, or an empty one. It re-initializes
 * the mode from that DTO and restores the item. ToDto produces a FileTypeCriteriaContainerDto and
 * passes it through the base SetDtoValues.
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
    /// Immutable constructor arguments; an empty view id, a null conjunction or a null connection
    /// throws ArgumentNullException, while the cancellation token is accepted unchecked.
    /// </summary>
    public class TypeCriteriaContainerViewModelInput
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

        public TypeCriteriaContainerViewModelInput(IConjunctionViewModel conjunction, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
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
    internal class TypeCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, ICriteriaContainerDtoProvider, ITypeCriteriaContainerViewModel
    {
        private readonly ITypeCriteriaContainerViewModelAggregateService _ioc;
        private readonly TypeCriteriaContainerViewModelInput _input;

        public TypeCriteriaContainerViewModel(ITypeCriteriaContainerViewModelAggregateService ioc, TypeCriteriaContainerViewModelInput input)
            : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // The container, view id, connection and token are forwarded together to the item.
            this.CriteriaItem = this._ioc.CreateTypeCriteriaItemViewModel(new TypeCriteriaItemViewModelInput(this, this._input.ViewId, this._input.Connection, this._input.CancellationToken));
            this.Initialize(FileTypeMode.Local);
        }

        public void SetDto(IEnumerable<ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new System.ArgumentNullException(nameof(conjunctionDtos));
            }

            // When no conjunction carries a file type container, a new DTO with an empty
            // FileTypeCriteriaItemDto stands in, so the item is still given a DTO.
            var fileTypeCriteriaContainerDto = FindFileTypeCriteriaFromConjunction(conjunctionDtos) ?? new FileTypeCriteriaContainerDto
            {
                CriteriaItem = new FileTypeCriteriaItemDto()
            };

            // The mode is initialized first and the item is restored afterwards.
            this.Initialize(fileTypeCriteriaContainerDto.CurrentMode);

            (this.CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(fileTypeCriteriaContainerDto.CriteriaItem);
        }

        /// <summary>
        /// Iterates conjunctions in order and returns the first FileTypeCriteriaContainerDto, or
        /// null; for three conjunctions where only the second and third have one, the second's is
        /// returned.
        /// </summary>
        private static FileTypeCriteriaContainerDto FindFileTypeCriteriaFromConjunction(IEnumerable<ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new System.ArgumentNullException(nameof(conjunctionDtos));
            }

            foreach (var conjunctionDto in conjunctionDtos)
            {
                var fileTypeCriteria = conjunctionDto.CriteriaContainers.FirstOrDefault(x => x is FileTypeCriteriaContainerDto) as FileTypeCriteriaContainerDto;
                if (fileTypeCriteria != null)
                {
                    return fileTypeCriteria;
                }
            }

            return null;
        }

        public CriteriaContainerDto ToDto()
        {
            // ModeEnum is cast back to FileTypeMode, and the item serializes itself through
            // ICriteriaItemDtoProvider.
            var fileTypeCriteriaContainerDto = new FileTypeCriteriaContainerDto
            {
                CurrentMode = (FileTypeMode)this.CurrentMode.ModeEnum,
                CriteriaItem = (this.CriteriaItem as ICriteriaItemDtoProvider).ToDto()
            };

            return this.SetDtoValues(fileTypeCriteriaContainerDto);
        }
    }
}
