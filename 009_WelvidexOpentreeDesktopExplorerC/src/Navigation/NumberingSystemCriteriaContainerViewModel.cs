/*
 * Holds the numbering-system criterion of a search view. Its input bundles conjunction, view id,
 * cluster connection and cancellation token. The container passes the connection and token to the
 * one item it creates through the aggregate service, then starts in AnySystem mode. SetDto
 * restores mode and item value from saved conjunctions, and ToDto writes them through
 * SetDtoValues. Unlike the IDL group, intent and keyword containers, it neither overrides
 * Initialize nor sets AllowModeChange or VisibleByDefault itself.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using Opentree.Application;
    using System;
    using System.Linq;
    using System.Threading;

    public class NumberingSystemCriteriaContainerViewModelInput
    {
        public IConjunctionViewModel Conjunction { get; }

        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public NumberingSystemCriteriaContainerViewModelInput(IConjunctionViewModel conjunction, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id throws ArgumentNullException; conjunction and connection must be
            // non-null, and the token may be default.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class NumberingSystemCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, INumberingSystemCriteriaContainerViewModel
    {
        private readonly INumberingSystemCriteriaContainerViewModelAggregateService _ioc;
        private readonly NumberingSystemCriteriaContainerViewModelInput _input;

        public NumberingSystemCriteriaContainerViewModel(INumberingSystemCriteriaContainerViewModelAggregateService ioc, NumberingSystemCriteriaContainerViewModelInput input) :
            base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // Built once; SetDto changes its value but never replaces it.
            CriteriaItem = _ioc.CreateNumberingSystemCriteriaItemViewModel(new NumberingSystemCriteriaItemViewModelInput(this, _input.ViewId, this._input.Connection, this._input.CancellationToken));

            Initialize(NumberingSystemMode.AnySystem);
        }

        public void SetDto(System.Collections.Generic.IEnumerable<Opentree.Application.ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new ArgumentNullException(nameof(conjunctionDtos));
            }

            // Fallback used when no conjunction holds a numbering-system container: an empty item
            // DTO and the mode at its enum default.
            var defaultNumberingSystemContainer = new Opentree.Application.NumberingSystemCriteriaContainerDto
            {
                CriteriaItem = new Opentree.Application.NumberingSystemCriteriaItemDto()
            };

            var numberingSystemContainer = defaultNumberingSystemContainer;

            // Conjunctions are checked in order and the search stops at the first match. For
            // example, if only the third holds one, that one is used.
            foreach (var conjunctionDto in conjunctionDtos)
            {
                var dto = conjunctionDto.CriteriaContainers.FirstOrDefault(x => x is Opentree.Application.NumberingSystemCriteriaContainerDto) as Opentree.Application.NumberingSystemCriteriaContainerDto;
                if (dto != null)
                {
                    numberingSystemContainer = dto;
                    break;
                }
            }

            // The mode is set first, then the saved value; an item that is not an
            // ICriteriaItemDtoProvider is left unchanged.
            Initialize(numberingSystemContainer.CurrentMode);
            (CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(numberingSystemContainer.CriteriaItem);
        }

        public Opentree.Application.CriteriaContainerDto ToDto()
        {
            // The mode is cast from CurrentMode.ModeEnum; SetDtoValues receives the DTO and its
            // result is returned.
            var dto = new Opentree.Application.NumberingSystemCriteriaContainerDto
            {
                CurrentMode = (NumberingSystemMode)CurrentMode.ModeEnum,
                CriteriaItem = (CriteriaItem as ICriteriaItemDtoProvider).ToDto()
            };

            return SetDtoValues(dto);
        }
    }
}
