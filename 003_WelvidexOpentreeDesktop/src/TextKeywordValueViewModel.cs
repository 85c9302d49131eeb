/*
 * Backs a text editor for one keyword value and offers the input's predefined values, filtered by
 * a parent value, in AvailableValues. Typing raises TextChanged, which turns the value into free
 * text (defined id -1). Picking from the list raises SelectedValueChanged, which copies the chosen
 * item and closes the list. Both report (defined id, text) through the input's ValueChanged
 * callback. UpdateParent re-filters the list; when the current choice is no longer offered, it
 * resets or auto-selects the value and reports the result.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class TextKeywordValueViewModel : AbstractViewModel, ITextKeywordValueViewModel
    {
        #region Fields

        private readonly TextKeywordValueViewModelInput _input;
        private string _value;
        private long _definedValueId;
        private bool _isAvailableValuesOpen;

        #endregion

        #region Properties

        public int MaxLength => _input.MaxLength;

        public bool Editable => _input.Editable;

        public bool AllowFreetext => _input.AllowFreetext;

        /// <summary>
        /// Checks the unfiltered input list, so it can be true while the filtered AvailableValues
        /// is empty.
        /// </summary>
        public bool HasAvailableValues => _input.AvailableValues?.Any() ?? false;

        public ObjectKeyword Keyword => _input.Keyword;

        public string Value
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

        public ICommand TextChanged { get; }
        public ICommand ShowAvailableValues { get; }
        public ICommand SelectedValueChanged { get; }

        #endregion

        #region Collections

        public ObservableCollection<TextKeywordValue> AvailableValues { get; } = new ObservableCollection<TextKeywordValue>();

        #endregion

        public TextKeywordValueViewModel(TextKeywordValueViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            DefinedValueId = _input.DefinedValueId;
            Value = _input.Value;

            // The start flag fills the list without checking or changing the current value, so
            // construction never raises ValueChanged.
            UpdateParentImpl(_input.ParentKeywordValueId, true);

            TextChanged = new RelayCommand(o =>
            {
                DefinedValueId = -1L;
                // Sent on every text change with the text as typed, even when it is blank.
                _input.ValueChanged?.Invoke(new ValueTuple<long, string>(-1L, Value));
            }, o => !IsBusy);
            SelectedValueChanged = new RelayCommand(o =>
            {
                var v = (TextKeywordValue) o;
                Value = v.Value;
                DefinedValueId = v.DefinedValueId;
                _input.ValueChanged?.Invoke(new ValueTuple<long, string>(v.DefinedValueId, v.Value));
                // Closing the list after a pick lets ShowAvailableValues open it again, since its
                // CanExecute needs the list to be closed.
                IsAvailableValuesOpen = false;
            }, o => !IsBusy && o is TextKeywordValue);
            ShowAvailableValues = new RelayCommand(o =>
            {
                // The parameter must be MouseEventArgs. An event that is already handled is left
                // alone, and the event is marked handled once the list opens.
                var args = (MouseEventArgs) o;

                if (args.Handled)
                    return;

                if (!HasAvailableValues)
                    return;

                IsAvailableValuesOpen = true;
                args.Handled = true;
            }, o => !IsBusy && !IsAvailableValuesOpen && HasAvailableValues);
        }

        #region Validation

        /// <summary>
        /// Accepts a predefined value, or free text that is not blank.
        /// </summary>
        public bool Validate() => DefinedValueId != -1L || !string.IsNullOrWhiteSpace(Value);

        #endregion

        #region Mapping

        public (long Id, string Value) GetValue() => new ValueTuple<long, string>(DefinedValueId, Value);

        #endregion

        public void UpdateParent(long parentKeywordValueId) => UpdateParentImpl(parentKeywordValueId);

        /// <summary>
        /// A parent id of -1 keeps every item; any other id keeps only items with that parent. For
        /// example, items with parents 1, 1 and 2 filtered by 1 leave two items.
        /// </summary>
        private void UpdateParentImpl(long parentKeywordValueId, bool start = false)
        {
            AvailableValues.Clear();

            foreach (var item in _input.AvailableValues)
            {
                if (item.ParentKeywordValueId == parentKeywordValueId || parentKeywordValueId == -1L)
                    AvailableValues.Add(item);
            }

            if (start)
                return;

            // The current choice survives only if it is predefined and still listed. Free text
            // (-1) always counts as not found and is replaced.
            var found = DefinedValueId != -1L && AvailableValues.Any(i => i.DefinedValueId == DefinedValueId);

            if (!found)
            {
                // With exactly one item left, that item is picked automatically. In the example
                // above, filtering by parent 2 leaves one item whose text and id become current.
                if (AvailableValues.Count() == 1)
                {
                    // If that single item has DefinedValueId -1, kv is null and the value is
                    // cleared.
                    var kv = AvailableValues.Where(i => i.DefinedValueId != -1L)
                        .FirstOrDefault();

                    Value = kv?.Value ?? string.Empty;
                    DefinedValueId = kv?.DefinedValueId ?? -1L;

                    _input.ValueChanged?.Invoke(new ValueTuple<long, string>(DefinedValueId, Value));
                }
                else
                {
                    // With no items or several items left, the value is cleared to empty free text
                    // and reported.
                    Value = string.Empty;
                    DefinedValueId = -1L;

                    _input.ValueChanged?.Invoke(new ValueTuple<long, string>(DefinedValueId, Value));
                }
            }
        }
    }
}
