/*
 * Backs a date editor for one keyword value, seeded from a DateKeywordValueViewModelInput that
 * also supplies the predefined dates to pick from and a ValueChanged callback. Two commands write
 * back through that callback: DateChanged marks the value as free-entered (defined id -1), and
 * SelectedValueChanged copies a picked predefined value. Both send the date as its tick count in a
 * string. Validate and GetValue read the same DefinedValueId and Value pair, and GetValue needs
 * Value to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class DateKeywordValueViewModel : AbstractViewModel, IDateKeywordValueViewModel
    {
        #region Fields

        private readonly DateKeywordValueViewModelInput _input;
        private DateTime? _value;
        private long _definedValueId;
        private bool _isAvailableValuesOpen;

        #endregion

        #region Properties

        public bool Editable => _input.Editable;

        public bool AllowFreetext => _input.AllowFreetext;

        public IList<DateKeywordValue> AvailableValues => _input.AvailableValues;

        /// <summary>
        /// False both when the input list is null and when it is empty.
        /// </summary>
        public bool HasAvailableValues => _input.AvailableValues?.Any() ?? false;

        public DateTime? Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public long DefinedValueId
        {
            get => _definedValueId;
            private set
            {
                _definedValueId = value;
                OnPropertyChanged(nameof(DefinedValueId));
            }
        }

        public bool IsAvailableValuesOpen
        {
            get => _isAvailableValuesOpen;
            set
            {
                _isAvailableValuesOpen = value;
                OnPropertyChanged(nameof(IsAvailableValuesOpen));
            }
        }

        #endregion

        #region Commands

        public ICommand DateChanged { get; }
        public ICommand SelectedValueChanged { get; }

        #endregion


        public DateKeywordValueViewModel(DateKeywordValueViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            DefinedValueId = _input.DefinedValueId;
            // Seeding through the properties rather than the fields raises PropertyChanged for
            // both.
            Value = _input.Value;

            // Sends -1 as the defined id and the date as ticks; it cannot run while Value is
            // null, as when the date is cleared.
            DateChanged = new RelayCommand(o =>
            {
                // A date entered in the editor counts as free entry, so any link to a predefined
                // value is dropped before the callback is raised.
                DefinedValueId = -1L;
                _input.ValueChanged?.Invoke(new ValueTuple<long, string>(-1L, Value!.Value.Ticks.ToString()));
                // Makes WPF re-query every command's CanExecute, which here depends on IsBusy and
                // on whether a date is set.
                CommandManager.InvalidateRequerySuggested();
            }, o => !IsBusy && Value != null);
            SelectedValueChanged = new RelayCommand(o =>
            {
                // The parameter must be a DateKeywordValue with a date; the CanExecute check
                // rejects anything else. For example, a pick with DefinedValueId 5 sends (5, its
                // ticks as text).
                var v = (DateKeywordValue) o;
                Value = v.Value;
                DefinedValueId = v.DefinedValueId;
                _input.ValueChanged?.Invoke(new ValueTuple<long, string>(v.DefinedValueId, v.Value!.Value.Ticks.ToString()));

                CommandManager.InvalidateRequerySuggested();
            }, o => !IsBusy && (o as DateKeywordValue)?.Value != null);
        }

        #region Validation

        /// <summary>
        /// A free-entered value (-1) needs a date. A predefined value is accepted whatever its
        /// date.
        /// </summary>
        public bool Validate()
        {
            if (DefinedValueId == -1L)
                return Value.HasValue;

            return true;
        }

        #endregion

        #region Mapping

        /// <summary>
        /// Returns the same (id, ticks text) form the callback sends. A null Value throws
        /// InvalidOperationException here.
        /// </summary>
        public (long Id, string Value) GetValue() => new ValueTuple<long, string>(DefinedValueId, Value!.Value.Ticks.ToString());

        #endregion
    }
}
