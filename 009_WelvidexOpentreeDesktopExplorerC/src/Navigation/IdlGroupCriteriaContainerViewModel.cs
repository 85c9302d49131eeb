/*
 * Holds the IDL group criterion of a search view. The input object bundles the conjunction, view
 * id, cluster connection and cancellation token, and the container hands the connection and token
 * on to the one item it creates through the aggregate service. It starts in AnyIDLGroup mode,
 * SetDto restores mode and item value from saved conjunctions, and ToDto writes them out through
 * SetDtoValues. Its Initialize override sets the mode-change and visibility flags on every
 * initialization, so a restore leaves them set too.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using Opentree.Application;
    using System;
    using System.Linq;
    using System.Threading;

    public class IdlGroupCriteriaContainerViewModelInput
    {
        public IConjunctionViewModel Conjunction { get; }

        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public IdlGroupCriteriaContainerViewModelInput(IConjunctionViewModel conjunction, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id is rejected with ArgumentNullException, as are a null conjunction
            // and a null connection; the token is stored as given, so a default token is accepted.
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
    internal class IdlGroupCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, IIdlGroupCriteriaContainerViewModel
    {
        private readonly IIdlGroupCriteriaContainerViewModelAggregateService _ioc;
        private readonly IdlGroupCriteriaContainerViewModelInput _input;

        public IdlGroupCriteriaContainerViewModel(IIdlGroupCriteriaContainerViewModelAggregateService ioc, IdlGroupCriteriaContainerViewModelInput input) : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // Created once; later SetDto calls pass a value into this item instead of replacing
            // it.
            CriteriaItem = _ioc.CreateIdlCriteriaItemViewModel(new IdlGroupCriteriaItemViewModelInput(this, _input.ViewId, this._input.Connection, this._input.CancellationToken));

            Initialize(IDLGroupMode.AnyIDLGroup);
        }

        public void SetDto(System.Collections.Generic.IEnumerable<Opentree.Application.ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new ArgumentNullException(nameof(conjunctionDtos));
            }

            // Fallback with an empty item DTO and the mode at its enum default, used when no
            // conjunction holds an IDL group container.
            var defaultIdlGroupContainer = new Opentree.Application.IDLGroupCriteriaContainerDto
            {
                CriteriaItem = new Opentree.Application.IDLGroupCriteriaItemDto()
            };

            var idlGroupContainer = defaultIdlGroupContainer;

            // The first match in conjunction order wins, and later conjunctions are not read.
            foreach (var conjunctionDto in conjunctionDtos)
            {
                var dto = conjunctionDto.CriteriaContainers.FirstOrDefault(x => x is Opentree.Application.IDLGroupCriteriaContainerDto) as Opentree.Application.IDLGroupCriteriaContainerDto;
                if (dto != null)
                {
                    idlGroupContainer = dto;
                    break;
                }
            }

            // This runs the override below, so both flags become true again before the saved item
            // value is applied.
            Initialize(idlGroupContainer.CurrentMode);
            (CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(idlGroupContainer.CriteriaItem);
        }

        public Opentree.Application.CriteriaContainerDto ToDto()
        {
            var dto = new Opentree.Application.IDLGroupCriteriaContainerDto
            {
                CurrentMode = (IDLGroupMode)CurrentMode.ModeEnum,
                CriteriaItem = (CriteriaItem as ICriteriaItemDtoProvider).ToDto()
            };

            return SetDtoValues(dto);
        }

        /// <summary>
        /// Base initialization comes first, then both flags are forced to true.
        /// </summary>
        protected override void Initialize<T>(T currentMode)
        {
            base.Initialize(currentMode);

            AllowModeChange = true;
            VisibleByDefault = true;
        }
    }
}
