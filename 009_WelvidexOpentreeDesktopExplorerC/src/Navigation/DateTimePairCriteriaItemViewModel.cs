/*
 * Date range criterion built from two single date criteria held in a DateTimePair. Validity,
 * saving and loading are all passed on to the two inner items. The pair is valid only when both
 * halves are, ToDto combines their DTOs into a DateTimePairDto, and SetDto loads each half into
 * the existing inner item rather than replacing the pair. Change handling asks the owning view, by
 * the input's ViewId, to run its search again.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Constructor arguments. Guid.Empty or a null container throws ArgumentNullException, and the
    /// pair and the date selection flag are stored without checks.
    /// </summary>
    internal class DateTimePairCriteriaItemViewModelInput
    {
        public Guid ViewId { get; }

        public ICriteriaContainerViewModel Container { get; }

        public bool ShowDateSelection { get; }

        public DateTimePair Value { get; }

        public DateTimePairCriteriaItemViewModelInput(ICriteriaContainerViewModel container, Guid viewId, DateTimePair dualDateTime, bool showDateSelection)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            Container = container ?? throw new ArgumentNullException(nameof(container));
            ShowDateSelection = showDateSelection;
            Value = dualDateTime;
        }
    }

    [IocType(InstanceRegistrationType.Factory, IocExternalFactoryKey = typeof(IDateTimePairCriteriaItemViewModelAggregateService))]
    internal class DateTimePairCriteriaItemViewModel : AbstractCriteriaItem<DateTimePair>, IDateTimePairCriteriaItemViewModel
    {
        private readonly IDateTimePairCriteriaItemViewModelAggregateService _ioc;
        private readonly DateTimePairCriteriaItemViewModelInput _input;

        /// <summary>
        /// Copied once from the input; no code here changes it afterwards.
        /// </summary>
        public bool ShowDateSelection { get; private set; }

        public DateTimePairCriteriaItemViewModel(DateTimePairCriteriaItemViewModelInput input, IDateTimePairCriteriaItemViewModelAggregateService ioc) : base(input.Container)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            ShowDateSelection = input.ShowDateSelection;
            Value = input.Value;
        }

        protected override void ValueHasChanged()
        {
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }

        public override bool HasValidSearchValue()
        {
            // When the halves are DateTimeCriteriaItemViewModel instances, each is valid only with
            // a non-null date. A range with one empty side, e.g. a start date and no end date, is
            // then not a valid search value.
            return Value.DateTime1.HasValidSearchValue() && Value.DateTime2.HasValidSearchValue();
        }

        public void SetDto(ICriteriaItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            DateTimePairCriteriaItemDto dto = item as DateTimePairCriteriaItemDto;
            // The inner items are updated in place through ICriteriaItemDtoProvider, so Value
            // keeps the same DateTimePair and the same two view models.
            if (dto != null)
            {
                (Value.DateTime1 as ICriteriaItemDtoProvider).SetDto(dto.Value.DateTime1);
                (Value.DateTime2 as ICriteriaItemDtoProvider).SetDto(dto.Value.DateTime2);
            }
            else
            {
                throw new InvalidCastException("DateTimePairCriteriaItemDto not found");
            }
        }

        public ICriteriaItem ToDto()
        {
            // Each half's DTO is cast to DateTimeCriteriaItemDto. A half whose item produces
            // another DTO type ends up as null in the pair.
            var date1 = (Value.DateTime1 as ICriteriaItemDtoProvider).ToDto() as DateTimeCriteriaItemDto;
            var date2 = (Value.DateTime2 as ICriteriaItemDtoProvider).ToDto() as DateTimeCriteriaItemDto;
            var value = new DateTimePairDto(date1, date2);
            return new DateTimePairCriteriaItemDto { Value = value };
        }
    }

    /// <summary>
    /// Holds the two ends of a range. Both must be non-null at construction, but the setters accept
    /// later replacements without checks.
    /// </summary>
    public class DateTimePair
    {
        public IDateTimeCriteriaItemViewModel DateTime1 { get; set; }

        public IDateTimeCriteriaItemViewModel DateTime2 { get; set; }

        public DateTimePair(IDateTimeCriteriaItemViewModel dateTime1, IDateTimeCriteriaItemViewModel dateTime2)
        {
            DateTime1 = dateTime1 ?? throw new ArgumentNullException(nameof(dateTime1));
            DateTime2 = dateTime2 ?? throw new ArgumentNullException(nameof(dateTime2));
        }
    }
}
