/*
 * Container for the version criterion. It creates its single criteria item on construction, starts
 * in VersionMode.Current, and saves and restores itself as a VersionCriteriaContainerDto.
 * Restoring takes the first such DTO found in any conjunction and falls back to an empty one when
 * there is none.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(InstanceRegistrationType.Singleton, IocIgnoreRegistration = true)]
    internal class VersionCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, IVersionCriteriaContainerViewModel, ICriteriaContainerDtoProvider
    {
        private readonly IVersionCriteriaContainerViewModelAggregateService _ioc;
        private readonly VersionCriteriaContainerViewModelInput _input;

        public VersionCriteriaContainerViewModel(IVersionCriteriaContainerViewModelAggregateService ioc, VersionCriteriaContainerViewModelInput input) : base(ioc, input?.Conjunction, input.ViewId)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The new item gets this container as its owner, along with the same view id,
            // connection and cancellation token.
            CriteriaItem = _ioc.CreateVersionCriteriaItemViewModel(new VersionCriteriaItemViewModelInput(this, _input.ViewId, _input.Connection, _input.CancellationToken));

            // Called only after CriteriaItem is assigned.
            Initialize(VersionMode.Current);
        }

        public void SetDto(IEnumerable<ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new ArgumentNullException(nameof(conjunctionDtos));
            }

            // Searches the containers of all conjunctions in order and takes the first version
            // container. An empty list, or one with no version container, uses a new DTO whose
            // mode is the default VersionMode and whose item DTO is empty.
            VersionCriteriaContainerDto container = conjunctionDtos.SelectMany(x => x.CriteriaContainers).OfType<VersionCriteriaContainerDto>().FirstOrDefault() ?? new VersionCriteriaContainerDto
            {
                CriteriaItem = new VersionCriteriaItemDto()
            };

            // The mode is set before the item is loaded. An item that does not implement
            // ICriteriaItemDtoProvider is skipped.
            Initialize(container.CurrentMode);
            (CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(container.CriteriaItem);
        }

        public CriteriaContainerDto ToDto()
        {
            VersionCriteriaContainerDto dto = new VersionCriteriaContainerDto
            {
                CurrentMode = (VersionMode)CurrentMode.ModeEnum,
                CriteriaItem = (CriteriaItem as ICriteriaItemDtoProvider).ToDto(),
            };

            // The DTO carrying the mode and the item DTO goes through the base class's
            // SetDtoValues, and that result is returned.
            return SetDtoValues(dto);
        }
    }
}
