/*
 * Holds the criterion for one search keyword. The input names the keyword and carries conjunction,
 * view id, cluster connection and cancellation token. The container builds one keyword item for
 * that keyword's id through the aggregate service and starts in AnyKeyword mode. SetDto restores
 * mode and item value from saved conjunctions, ToDto writes them into a
 * KeywordValueCriteriaContainerDto through SetDtoValues, and the Initialize override keeps mode
 * change and default visibility on.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using Opentree.Application;
    using System;
    using System.Linq;
    using System.Threading;

    public class KeywordCriteriaContainerViewModelInput
    {
        public IConjunctionViewModel Conjunction { get; }

        public SearchKeyword Keyword { get; }

        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public KeywordCriteriaContainerViewModelInput(SearchKeyword keyword, IConjunctionViewModel conjunction, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id throws ArgumentNullException; keyword, conjunction and connection
            // must all be non-null, and the token is kept as given.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));
            Keyword = keyword ?? throw new ArgumentNullException(nameof(keyword));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class KeywordCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, IKeywordCriteriaContainerViewModel
    {
        private readonly IKeywordCriteriaContainerViewModelAggregateService _ioc;
        private readonly KeywordCriteriaContainerViewModelInput _input;

        public KeywordCriteriaContainerViewModel(IKeywordCriteriaContainerViewModelAggregateService ioc, KeywordCriteriaContainerViewModelInput input) : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // Only the keyword's KeywordId reaches the item, alongside the connection and token.
            CriteriaItem = _ioc.CreateKeywordCriteriaItemViewModel(new KeywordCriteriaItemViewModelInput(this, _input.ViewId, _input.Keyword.KeywordId, this._input.Connection, this._input.CancellationToken));

            Initialize(DefinedKeywordMode.AnyKeyword);
        }

        /// <summary>
        /// Both flags are applied after base initialization, so a restore through SetDto sets them
        /// again.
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

            // Fallback with an empty item DTO and the mode at its enum default, used when no
            // conjunction holds a keyword value container.
            var defaultKeywordContainer = new Opentree.Application.KeywordValueCriteriaContainerDto
            {
                CriteriaItem = new Opentree.Application.KeywordValueCriteriaItemDto()
            };

            var keywordContainer = defaultKeywordContainer;

            // The first keyword value container in conjunction order is taken; its keyword is not
            // compared with this container's keyword here.
            foreach (var conjunctionDto in conjunctionDtos)
            {
                var dto = conjunctionDto.CriteriaContainers.FirstOrDefault(x => x is Opentree.Application.KeywordValueCriteriaContainerDto) as Opentree.Application.KeywordValueCriteriaContainerDto;
                if (dto != null)
                {
                    keywordContainer = dto;
                    break;
                }
            }

            // The mode is set first, then the saved value goes into the existing item.
            Initialize(keywordContainer.CurrentMode);
            (CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(keywordContainer.CriteriaItem);
        }

        public Opentree.Application.CriteriaContainerDto ToDto()
        {
            // The mode is cast from CurrentMode.ModeEnum to KeywordMode for the DTO.
            var dto = new Opentree.Application.KeywordValueCriteriaContainerDto
            {
                CurrentMode = (Opentree.Application.KeywordMode)CurrentMode.ModeEnum,
                CriteriaItem = (CriteriaItem as ICriteriaItemDtoProvider).ToDto()
            };

            return SetDtoValues(dto);
        }
    }
}
