/*
 * Holds the intent criterion of a search view. Its input bundles conjunction, view id, cluster
 * connection and cancellation token, and the container passes the connection and token to the
 * single intent item it builds through the aggregate service. It starts in AnyIntent mode. SetDto
 * finds a saved intent container with a helper, applies its mode and then its item value, and
 * ToDto writes both back through SetDtoValues.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using Opentree.Application;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public class IntentCriteriaContainerViewModelInput
    {
        public IConjunctionViewModel Conjunction { get; }

        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public IntentCriteriaContainerViewModelInput(IConjunctionViewModel conjunction, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id throws ArgumentNullException; conjunction and connection must be
            // non-null, while any token, including a default one, is accepted.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class IntentCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, IIntentCriteriaContainerViewModel
    {
        private readonly IIntentCriteriaContainerViewModelAggregateService _ioc;
        private readonly IntentCriteriaContainerViewModelInput _input;

        public IntentCriteriaContainerViewModel(IIntentCriteriaContainerViewModelAggregateService ioc, IntentCriteriaContainerViewModelInput input)
            : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // Built once and kept; restores change its value rather than replace it.
            CriteriaItem = this._ioc.CreateIntentCriteriaItemViewModel(new IntentCriteriaItemViewModelInput(this, _input.ViewId, this._input.Connection, this._input.CancellationToken));

            Initialize(IntentMode.AnyIntent);
        }

        /// <summary>
        /// Every Initialize call, the constructor's and SetDto's alike, ends with AllowModeChange
        /// and VisibleByDefault set to true.
        /// </summary>
        protected override void Initialize<T>(T currentMode)
        {
            base.Initialize(currentMode);

            AllowModeChange = true;
            VisibleByDefault = true;
        }

        public void SetDto(System.Collections.Generic.IEnumerable<Opentree.Application.ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new ArgumentNullException(nameof(conjunctionDtos));
            }

            var intentContainer = GetIntentCriteriaFromConjunction(conjunctionDtos);

            // The mode is applied first, then the item value; an item that is not an
            // ICriteriaItemDtoProvider keeps its current value.
            Initialize(intentContainer.CurrentMode);
            (CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(intentContainer.CriteriaItem);
        }

        /// <summary>
        /// Returns the intent container of the first conjunction that has one, in sequence order.
        /// For example, if the second and third conjunctions both hold one, the second's is used.
        /// Within one conjunction only the first intent container counts.
        /// </summary>
        private Opentree.Application.IntentCriteriaContainerDto GetIntentCriteriaFromConjunction(IEnumerable<Opentree.Application.ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new ArgumentNullException(nameof(conjunctionDtos));
            }

            foreach (var conjunctionDto in conjunctionDtos)
            {
                var intentContainerDto = conjunctionDto.CriteriaContainers.FirstOrDefault(x => x is Opentree.Application.IntentCriteriaContainerDto) as Opentree.Application.IntentCriteriaContainerDto;
                if (intentContainerDto != null)
                {
                    return intentContainerDto;
                }
            }

            // Reached only when no conjunction matched or the sequence is empty. A new default is
            // built on each call, with CurrentMode left at its enum default.
            var defaultIntentContainer = new Opentree.Application.IntentCriteriaContainerDto
            {
                CriteriaItem = new Opentree.Application.IntentCriteriaItemDto
                {
                    Value = new Opentree.Application.CriteriaItemValueDto
                    {
                        Id = -1,
                        Name = string.Empty,
                    }
                }
            };

            return defaultIntentContainer;
        }

        public Opentree.Application.CriteriaContainerDto ToDto()
        {
            // The mode is cast from CurrentMode.ModeEnum, and the DTO passes through SetDtoValues
            // before it is returned.
            var dto = new Opentree.Application.IntentCriteriaContainerDto
            {
                CurrentMode = (Opentree.Application.IntentMode)CurrentMode.ModeEnum,
                CriteriaItem = (CriteriaItem as ICriteriaItemDtoProvider).ToDto()
            };

            return SetDtoValues(dto);
        }
    }
}
