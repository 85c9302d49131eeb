/*
 * Turns a timestamp into one of eleven view-model types that describe how long ago it was. Convert
 * measures elapsed time against DateTime.UtcNow and tests bands in ascending order, returning at
 * the first match. The elapsed-time bands run from under one minute up to under two weeks; after
 * those come a calendar-month test and a calendar-year test. Several of the models also compute a
 * whole count at construction, so the number is fixed when the conversion runs.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [ValueConversion(sourceType: typeof(DateTime?), targetType: typeof(IViewModel))]
    public class RelativeDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a non-null DateTime, since a null throws InvalidOperationException
            // at date.Value. The date is subtracted from UtcNow without regard to its Kind, so it
            // is treated as UTC.
            var date = (DateTime?)value;
            if (DateTime.UtcNow.Subtract(date.Value).TotalMinutes < 1)
            {
                return new RelativeDateTimeJustNowViewModel(date.Value);
            }

            // This band is reached only at one minute or more, so it covers 1 to under 2 minutes;
            // for example, 90 seconds gives the a-minute-ago model.
            if (DateTime.UtcNow.Subtract(date.Value).TotalMinutes < 2)
            {
                return new RelativeDateTimeAMinuteAgoViewModel(date.Value);
            }

            if (DateTime.UtcNow.Subtract(date.Value).TotalMinutes < 60)
            {
                return new RelativeDateTimeMinutesAgoViewModel(date.Value);
            }

            if (DateTime.UtcNow.Subtract(date.Value).TotalMinutes < 120)
            {
                return new RelativeDateTimeAnHourAgoViewModel(date.Value);
            }

            if (DateTime.UtcNow.Subtract(date.Value).TotalHours < 24)
            {
                return new RelativeDateTimeHoursAgoViewModel(date.Value);
            }

            // Yesterday means 24 to under 48 hours of elapsed time, not the calendar day. For
            // example, 30 hours before 01:00 falls on the day before yesterday by date but still
            // lands here.
            if (DateTime.UtcNow.Subtract(date.Value).TotalHours < 48)
            {
                return new RelativeDateTimeYesterdayViewModel(date.Value);
            }

            if (DateTime.UtcNow.Subtract(date.Value).TotalDays < 7)
            {
                return new RelativeDateTimeDaysAgoViewModel(date.Value);
            }

            if (DateTime.UtcNow.Subtract(date.Value).TotalDays < 14)
            {
                return new RelativeDateTimeLastWeekViewModel(date.Value);
            }

            // Past two weeks, a date one calendar month before the current month counts as last
            // month; for example, 20 March seen on 10 April, 21 days later. The second clause
            // catches a date 14 or more days back within the current month, such as the 1st seen
            // on the 20th.
            if ((date.Value.AddMonths(1).Month == DateTime.UtcNow.Month &&
                date.Value.AddMonths(1).Year == DateTime.UtcNow.Year) ||
                (date.Value.Month == DateTime.UtcNow.Month &&
                date.Value.Year == DateTime.UtcNow.Year))
            {
                return new RelativeDateTimeLastMonthViewModel(date.Value);
            }

            // Any other date in the current or previous calendar year gives months ago; for
            // example, 1 January seen on 20 March.
            if (date.Value.AddYears(1).Year >= DateTime.UtcNow.Year)
            {
                return new RelativeDateTimeMonthsAgoViewModel(date.Value);
            }

            // Dates two or more calendar years back give years ago; together with the previous
            // test, this covers every remaining date.
            if (date.Value.AddYears(1).Year < DateTime.UtcNow.Year)
            {
                return new RelativeDateTimeYearsAgoViewModel(date.Value);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class RelativeDateTimeAMinuteAgoViewModel : AbstractViewModel
    {
        public DateTime Date { get; }

        internal RelativeDateTimeAMinuteAgoViewModel(DateTime date)
        {
            Date = date;
        }
    }
    public class RelativeDateTimeAnHourAgoViewModel : AbstractViewModel
    {
        public DateTime Date { get; }

        internal RelativeDateTimeAnHourAgoViewModel(DateTime date)
        {
            Date = date;
        }
    }
    public class RelativeDateTimeDaysAgoViewModel : AbstractViewModel
    {
        private readonly int _days;

        public DateTime Date { get; }

        public int Days => _days;

        internal RelativeDateTimeDaysAgoViewModel(DateTime date)
        {
            Date = date;
            // Convert.ToInt32 rounds to the nearest integer, with halves going to even, so 2.6
            // days shows as 3.
            _days = Convert.ToInt32((DateTime.UtcNow - Date).TotalDays);
        }
    }
    public class RelativeDateTimeHoursAgoViewModel : AbstractViewModel
    {
        private readonly int _hours;

        public DateTime Date { get; }

        public int Hours => _hours;

        internal RelativeDateTimeHoursAgoViewModel(DateTime date)
        {
            Date = date;
            // Rounded to the nearest hour, so 5.6 hours gives 6.
            _hours = Convert.ToInt32((DateTime.UtcNow - Date).TotalHours);
        }
    }
    public class RelativeDateTimeJustNowViewModel : AbstractViewModel
    {
        public DateTime Date { get; }

        internal RelativeDateTimeJustNowViewModel(DateTime date)
        {
            Date = date;
        }
    }
    public class RelativeDateTimeLastMonthViewModel : AbstractViewModel
    {
        public DateTime Date { get; }

        internal RelativeDateTimeLastMonthViewModel(DateTime date)
        {
            Date = date;
        }
    }
    public class RelativeDateTimeLastWeekViewModel : AbstractViewModel
    {
        public DateTime Date { get; }

        internal RelativeDateTimeLastWeekViewModel(DateTime date)
        {
            Date = date;
        }
    }
    public class RelativeDateTimeMinutesAgoViewModel : AbstractViewModel
    {
        private readonly int _minutes;

        public DateTime Date { get; }

        public int Minutes => _minutes;

        internal RelativeDateTimeMinutesAgoViewModel(DateTime date)
        {
            Date = date;
            _minutes = Convert.ToInt32((DateTime.UtcNow - Date).TotalMinutes);
        }
    }
    public class RelativeDateTimeMonthsAgoViewModel : AbstractViewModel
    {
        private readonly int _months;

        public DateTime Date { get; }

        public int Months => _months;

        internal RelativeDateTimeMonthsAgoViewModel(DateTime date)
        {
            Date = date;
            // Counts calendar month boundaries rather than elapsed time. November of last year
            // seen in February gives 2 + 12 - 11 = 3.
            _months = Convert.ToInt32((DateTime.UtcNow.Month 
                + (DateTime.UtcNow.Year - Date.Year) * 12
                - Date.Month));
        }
    }
    public class RelativeDateTimeYearsAgoViewModel : AbstractViewModel
    {
        private readonly int _years;

        public DateTime Date { get; }

        public int Years => _years;

        internal RelativeDateTimeYearsAgoViewModel(DateTime date)
        {
            Date = date;
            // The same month count is integer-divided by 12 before conversion, so it truncates.
            // May three calendar years back seen in March gives (3 + 36 - 5) / 12 = 34 / 12 = 2.
            _years = Convert.ToInt32((DateTime.UtcNow.Month
                + (DateTime.UtcNow.Year - Date.Year) * 12
                - Date.Month) / 12);
        }
    }
    public class RelativeDateTimeYesterdayViewModel : AbstractViewModel
    {
        public DateTime Date { get; }

        internal RelativeDateTimeYesterdayViewModel(DateTime date)
        {
            Date = date;
        }
    }
}
