/*
 * Defines the input and the view model for the text criteria container, which starts in
 * StartingWith mode. SetDto walks every saved conjunction, keeps the last TextCriteriaContainerDto
 * it finds, or a default whose item value is empty, then re-initializes the mode and restores the
 * item. ToDto builds its DTO directly, copying VisibleByDefault itself instead of calling the base
 * SetDtoValues.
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
    /// throws ArgumentNullException, though only the view id reaches the item.
    /// </summary>
    public class TextCriteriaContainerViewModelInput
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

        public TextCriteriaContainerViewModelInput(IConjunctionViewModel conjunction, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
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
    internal class TextCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, ICriteriaContainerDtoProvider, ITextCriteriaContainerViewModel
    {
        private readonly ITextCriteriaContainerViewModelAggregateService _ioc;
        private readonly TextCriteriaContainerViewModelInput _input;

        public TextCriteriaContainerViewModel(ITextCriteriaContainerViewModelAggregateService ioc, TextCriteriaContainerViewModelInput input)
            : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // The item input gets the view id and this container, but not the connection or token
            // held by the input.
            this.CriteriaItem = this._ioc.CreateTextCriteriaItemViewModel(new TextCriteriaItemViewModelInput(this._input.ViewId, this));
            this.Initialize(TextMode.StartingWith);
        }

        public void SetDto(IEnumerable<ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new System.ArgumentNullException(nameof(conjunctionDtos));
            }

            // The fallback DTO, with an empty string as the item value, is used only if no
            // conjunction contains a text container.
            var criteriaContainerDto = new TextCriteriaContainerDto
            {
                CriteriaItem = new TextCriteriaItemDto
                {
                    Value = string.Empty
                }
            };

            // The loop has no break, so each match overwrites the one before; with text containers
            // in the first and third conjunctions, the third one's is used.
            foreach (var conjunctionDto in conjunctionDtos)
            {
                if (conjunctionDto.CriteriaContainers.FirstOrDefault(x => x is TextCriteriaContainerDto) is TextCriteriaContainerDto c)
                {
                    criteriaContainerDto = c;
                }
            }

            this.Initialize(criteriaContainerDto.CurrentMode);

            (this.CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(criteriaContainerDto.CriteriaItem);
        }

        public CriteriaContainerDto ToDto()
        {
            // VisibleByDefault, the item DTO and the mode are set here, and the DTO is returned
            // without passing through SetDtoValues.
            var criteriaContainerDto = new TextCriteriaContainerDto
            {
                VisibleByDefault = this.VisibleByDefault,
                CriteriaItem = (this.CriteriaItem as ICriteriaItemDtoProvider).ToDto(),
                CurrentMode = (TextMode)this.CurrentMode.ModeEnum
            };

            return criteriaContainerDto;
        }
    }
}
