namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class DateTimeCriteriaContainerViewModelInput
    {
        public IConjunctionViewModel Conjunction { get; }
        public Guid ViewId { get; }

        public DateTimeCriteriaContainerViewModelInput(IConjunctionViewModel conjunction, Guid viewId)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));
        }
    }

    /// <summary>
    /// View model for the date/time filter. It keeps one criteria item per mode it has used, so
    /// switching back to a mode restores what was entered there.
    /// </summary>
    [IocType]
    internal class DateTimeCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, IDateTimeCriteriaContainerViewModel
    {
        private readonly IDateTimeCriteriaContainerViewModelAggregateService _ioc;
        private readonly DateTimeCriteriaContainerViewModelInput _input;
        private IDictionary<DateTimeMode, ICriteriaItemViewModel> _cachedCriteriaItems;

        public DateTimeCriteriaContainerViewModel(IDateTimeCriteriaContainerViewModelAggregateService ioc, DateTimeCriteriaContainerViewModelInput input)
            : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // OnAnyDate needs no input control, so the item starts empty and Initialize caches that
            // null under OnAnyDate.
            CriteriaItem = null;
            Initialize(DateTimeMode.OnAnyDate);
        }

        /// <summary>
        /// Every call replaces the cache with a single entry for the given mode, so items made for
        /// other modes are dropped when a saved search is loaded.
        /// </summary>
        protected override void Initialize<T>(T currentMode)
        {
            base.Initialize(currentMode);

            _cachedCriteriaItems = new Dictionary<DateTimeMode, ICriteriaItemViewModel>
            {
                { EnumHelper.GetEnumValue<DateTimeMode>(currentMode), CriteriaItem }
            };
        }

        /// <summary>
        /// Switching mode reuses the cached item or builds a new one. A search starts at once for
        /// OnAnyDate, or when the item already holds a valid value.
        /// </summary>
        public override void ValueHasChanged()
        {
            var currentMode = (DateTimeMode)CurrentMode.ModeEnum;

            CriteriaItem = _cachedCriteriaItems.ContainsKey(currentMode) ? _cachedCriteriaItems[currentMode] : CreateCriteriaItem(currentMode);

            if (currentMode == DateTimeMode.OnAnyDate || HasValidSearchValue())
            {
                _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
            }
        }

        /// <summary>
        /// Restores from the first date/time container found across the conjunctions, searched in
        /// order. If none has one, the default is OnAnyDate with an empty item.
        /// </summary>
        public void SetDto(IEnumerable<Opentree.Application.ConjunctionDto> conjunctionDtos)
        {
            if (conjunctionDtos == null)
            {
                throw new ArgumentNullException(nameof(conjunctionDtos));
            }

            var defaultDateTimeContainer = new Opentree.Application.DateTimeCriteriaContainerDto
            {
                CriteriaItem = new Opentree.Application.DateTimeCriteriaItemDto(),
                CurrentMode = Opentree.Application.DateTimeMode.OnAnyDate
            };

            var dateTimeContainer = defaultDateTimeContainer;

            foreach (var conjunctionDto in conjunctionDtos)
            {
                var dto = conjunctionDto.CriteriaContainers.FirstOrDefault(x => x is Opentree.Application.DateTimeCriteriaContainerDto) as Opentree.Application.DateTimeCriteriaContainerDto;
                if (dto != null)
                {
                    dateTimeContainer = dto;
                    break;
                }
            }

            // The item for the saved mode is built first, so Initialize rebuilds the cache around
            // it before the saved value is applied to it.
            CriteriaItem = CreateCriteriaItem(dateTimeContainer.CurrentMode);
            Initialize(dateTimeContainer.CurrentMode);
            (CriteriaItem as ICriteriaItemDtoProvider)?.SetDto(dateTimeContainer.CriteriaItem);
        }

        /// <summary>
        /// In OnAnyDate mode the item is null, so the container is saved without an item.
        /// </summary>
        public Opentree.Application.CriteriaContainerDto ToDto()
        {
            var dto = new Opentree.Application.DateTimeCriteriaContainerDto
            {
                VisibleByDefault = VisibleByDefault,
                CriteriaItem = (CriteriaItem as ICriteriaItemDtoProvider)?.ToDto(),
                CurrentMode = (Opentree.Application.DateTimeMode)CurrentMode.ModeEnum
            };

            return dto;
        }

        /// <summary>
        /// Builds the input control for a mode and caches it under that mode; OnAnyDate caches null.
        /// </summary>
        private ICriteriaItemViewModel CreateCriteriaItem(DateTimeMode currentMode)
        {
            ICriteriaItemViewModel criteriaItem = null;

            // Single-date modes start at today's date at midnight, with no time part.
            var now = DateTime.Now.Date;

            switch (currentMode)
            {
                case DateTimeMode.Before:
                case DateTimeMode.After:
                case DateTimeMode.On:
                {
                    criteriaItem = _ioc.CreateDateTimeCriteriaItemViewModel(new DateTimeCriteriaItemViewModelInput(this, _input.ViewId, now));
                    break;
                }

                case DateTimeMode.Today:
                {
                    var dateTimeItem = _ioc.CreateDateTimeCriteriaItemViewModel(new DateTimeCriteriaItemViewModelInput(this, _input.ViewId, now));
                    // Today still carries a date item so the value can be saved, but the control
                    // is not shown.
                    dateTimeItem.IsVisible = false;
                    criteriaItem = dateTimeItem;
                    break;
                }

                case DateTimeMode.OnAnyDate:
                    break;

                // The remaining modes are relative ranges that end now, with the time included,
                // and start one unit earlier. For example, InTheLastMonth at 15 Mar 10:00 gives
                // 15 Feb 10:00 to 15 Mar 10:00.
                default:
                {
                    var end = DateTime.Now;
                    var date = end;

                    switch (currentMode)
                    {
                        case DateTimeMode.InTheLastWeek:
                            date = end.AddDays(-7);
                            break;

                        case DateTimeMode.InTheLastMonth:
                            date = end.AddMonths(-1);
                            break;

                        case DateTimeMode.InTheLastYear:
                            date = end.AddYears(-1);
                            break;

                        // Any other relative mode, Between included, starts one day
                        // back.
                        default:
                            date = end.AddDays(-1);
                            break;
                    }

                    var dateTimePair = new DateTimePair(_ioc.CreateDateTimeCriteriaItemViewModel(new DateTimeCriteriaItemViewModelInput(this, _input.ViewId, date)),
                                                        _ioc.CreateDateTimeCriteriaItemViewModel(new DateTimeCriteriaItemViewModelInput(this, _input.ViewId, end)));

                    // The last argument is true only for Between.
                    criteriaItem = _ioc.CreateDateTimePairCriteriaItemViewModel(new DateTimePairCriteriaItemViewModelInput(this, _input.ViewId, dateTimePair, currentMode == DateTimeMode.Between));
                    break;
                }
            }

            _cachedCriteriaItems[currentMode] = criteriaItem;
            return criteriaItem;
        }
    }
}
