/*
 * Defines the input and the view model for the template criteria container. The constructor passes
 * this container, the view id, the connection and the cancellation token to a new template
 * criteria item, then initializes the mode to Local. SetDto finds the first
 * TemplateCriteriaContainerDto across the saved conjunctions, or uses an empty one, re-initializes
 * the mode from it and gives the item its DTO. ToDto reverses this and passes the result through
 * the base SetDtoValues.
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
    /// throws ArgumentNullException, and the token is kept as given for the item.
    /// </summary>
    public class TemplateCriteriaContainerViewModelInput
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

        public TemplateCriteriaContainerViewModelInput(IConjunctionViewModel conjunction, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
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
    internal class TemplateCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, ICriteriaContainerDtoProvider, ITemplateCriteriaContainerViewModel
    {
        private readonly ITemplateCriteriaContainerViewModelAggregateService _ioc;
        private readonly TemplateCriteriaContainerViewModelInput _input;

        public TemplateCriteriaContainerViewModel(ITemplateCriteriaContainerViewModelAggregateService ioc, TemplateCriteriaContainerViewModelInput input)
            : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // Unlike the source item, the template item receives the connection and token along
            // with the view id, so it is built only from a fully checked input.
            this.CriteriaItem = this._ioc.CreateTemplateCriteriaItemViewModel(new TemplateCriteriaItemViewModelInput(this, this._input.ViewId, this._input.Connection, this._input.CancellationToken));
            this.Initialize(TemplateMode.Local);
        }

        public void SetDto(IEnumerable<ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new System.ArgumentNullException(nameof(conjunctionDtos));
            }

            // A missing template container falls back to a new DTO with an empty item rather than
            // leaving the previous state in place.
            var templateCriteriaContainerDto = FindTemplateCriteriaFromConjunction(conjunctionDtos) ?? new TemplateCriteriaContainerDto
            {
                CriteriaItem = new TemplateCriteriaItemDto()
            };

            // The mode is initialized before the item receives its DTO.
            this.Initialize(templateCriteriaContainerDto.CurrentMode);

            (this.CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(templateCriteriaContainerDto.CriteriaItem);
        }

        /// <summary>
        /// Returns the first TemplateCriteriaContainerDto in conjunction order and stops there, or
        /// null when no conjunction has one; later matches are ignored.
        /// </summary>
        private static TemplateCriteriaContainerDto FindTemplateCriteriaFromConjunction(IEnumerable<ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new System.ArgumentNullException(nameof(conjunctionDtos));
            }

            foreach (var conjunctionDto in conjunctionDtos)
            {
                var templateCriteria = conjunctionDto.CriteriaContainers.FirstOrDefault(x => x is TemplateCriteriaContainerDto) as TemplateCriteriaContainerDto;
                if (templateCriteria != null)
                {
                    return templateCriteria;
                }
            }

            return null;
        }

        public CriteriaContainerDto ToDto()
        {
            // ModeEnum is cast back to TemplateMode, and the item serializes itself through
            // ICriteriaItemDtoProvider.
            var templateCriteriaContainerDto = new TemplateCriteriaContainerDto
            {
                CurrentMode = (TemplateMode)this.CurrentMode.ModeEnum,
                CriteriaItem = (this.CriteriaItem as ICriteriaItemDtoProvider).ToDto()
            };

            return this.SetDtoValues(templateCriteriaContainerDto);
        }
    }
}
