/*
 * Keeps the availability criterion of a search view. The constructor builds a single availability
 * item through the aggregate service, starts in AnyCountry mode and turns on mode changes. SetDto
 * later copies a saved mode and item value in, and ToDto copies them back out into an
 * AvailabilityCriteriaContainerDto.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using System;
    using System.Linq;

    [IocType]
    internal class AvailabilityCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, IAvailabilityCriteriaContainerViewModel
    {
        private readonly IAvailabilityCriteriaContainerViewModelAggregateService _ioc;
        private readonly AvailabilityCriteriaContainerViewModelInput _input;

        public AvailabilityCriteriaContainerViewModel(IAvailabilityCriteriaContainerViewModelAggregateService ioc, AvailabilityCriteriaContainerViewModelInput input)
            : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // The item is built once and kept: SetDto pushes a new value into it but never
            // replaces it.
            CriteriaItem = this._ioc.CreateAvailabilityCriteriaItemViewModel(new AvailabilityCriteriaItemViewModelInput(this, input.ViewId, Opentree.Application.Availability.ShowInAllCountries));

            Initialize(Opentree.Application.AvailabilityMode.AnyCountry);

            // These flags are set after Initialize, and only in the constructor; SetDto calls
            // Initialize again without setting them.
            AllowModeChange = true;
            VisibleByDefault = false;
        }

        public void SetDto(System.Collections.Generic.IEnumerable<Opentree.Application.ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new ArgumentNullException(nameof(conjunctionDtos));
            }

            // Fallback when no conjunction holds an availability container: the item shows all
            // countries and CurrentMode stays at its enum default.
            var defaultAvailabilityContainer = new Opentree.Application.AvailabilityCriteriaContainerDto
            {
                CriteriaItem = new Opentree.Application.AvailabilityCriteriaItemDto
                {
                    Value = Opentree.Application.Availability.ShowInAllCountries
                }
            };

            var availabilityContainer = defaultAvailabilityContainer;

            // Conjunctions are searched in order and the first match ends the search. For example,
            // with [keyword only, availability A, availability B], A is restored and B is ignored.
            // An empty sequence keeps the fallback.
            foreach (var conjunctionDto in conjunctionDtos)
            {
                var dto = conjunctionDto.CriteriaContainers.FirstOrDefault(x => x is Opentree.Application.AvailabilityCriteriaContainerDto) as Opentree.Application.AvailabilityCriteriaContainerDto;
                if (dto != null)
                {
                    availabilityContainer = dto;
                    break;
                }
            }

            // The mode is set first, then the saved value goes into the existing item; an item
            // that is not an ICriteriaItemDtoProvider keeps its value.
            Initialize(availabilityContainer.CurrentMode);
            (CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(availabilityContainer.CriteriaItem);
        }

        /// <summary>
        /// Writes visibility, the item value and the mode that SetDto restores.
        /// </summary>
        public Opentree.Application.CriteriaContainerDto ToDto()
        {
            var dto = new Opentree.Application.AvailabilityCriteriaContainerDto
            {
                VisibleByDefault = VisibleByDefault,
                CriteriaItem = (CriteriaItem as ICriteriaItemDtoProvider).ToDto(),
                CurrentMode = (Opentree.Application.AvailabilityMode)CurrentMode.ModeEnum
            };

            return dto;
        }
    }
}
