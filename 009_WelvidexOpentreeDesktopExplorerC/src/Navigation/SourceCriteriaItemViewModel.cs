/*
 * Keeps the document-source criterion, a DocumentSource value that starts as Architecture. SetDto
 * reads a stored SourceCriteriaItemDto into Value and ToDto writes Value back, so a saved search
 * restores its source.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class SourceCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }

        public SourceCriteriaItemViewModelInput(ICriteriaContainerViewModel container)
        {
            Container = container ?? throw new ArgumentNullException(nameof(container));
        }
    }
    [Autofac.Extras.Bootstrap.IocTypeAttribute]
    internal class SourceCriteriaItemViewModel : AbstractCriteriaItem<DocumentSource>, ISourceCriteriaItemViewModel
    {
        private readonly SourceCriteriaItemViewModelInput _input;

        public SourceCriteriaItemViewModel(SourceCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // A new item starts on Architecture rather than on an unset value.
            this.Value = DocumentSource.Architecture;
        }

        public override bool HasValidSearchValue()
        {
            // Always valid, whatever source is chosen.
            return true;
        }

        public void SetDto(ICriteriaItem item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Unlike the other items, a DTO of another type is ignored here and Value stays as it
            // was.
            if (item is SourceCriteriaItemDto sourieDto)
            {
                this.Value = sourieDto.Value;
            }

        }

        public ICriteriaItem ToDto()
        {
            var itemDto = new SourceCriteriaItemDto();
            itemDto.Value = this.Value;

            return itemDto;
        }

    }


}
