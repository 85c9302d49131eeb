/*
 * Builds the editor for one keyword value according to the keyword's data type and keeps an
 * IKeywordValue copy of what is stored. Initialise must be called after construction: for String
 * and Integer it creates a TextKeywordValueViewModel, and for Date a DateKeywordValueViewModel.
 * Each editor is seeded from the stored value or from the predefined value that the stored value
 * refers to. Edits come back through the editor's callback, which starts an operation, awaits the
 * input's ValueUpdated delegate and then copies the new ids and text or date into Value.
 * UpdateParent passes a parent change on only to text editors.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    internal class SingleValueViewModel : AbstractViewModel, ISingleValueViewModel
    {
        #region Fields

        private readonly SingleValueViewModelInput _input;
        private IKeywordValueEditorViewModel _valueEditor;
        private IKeywordValue _value;

        #endregion

        #region Properties

        public IKeywordValueEditorViewModel ValueEditor
        {
            get => _valueEditor;
            set
            {
                _valueEditor = value;
                OnPropertyChanged(nameof(ValueEditor));
            }
        }

        public IKeywordValue Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        #endregion

        public SingleValueViewModel(SingleValueViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public void Initialise()
        {
            // Any other data type leaves ValueEditor and Value unset.
            switch (_input.DataType)
            {
                case KeywordDataType.String:
                case KeywordDataType.Integer:
                    // Defaults used when nothing is stored: empty text and parent -1, which the
                    // text editor reads as no parent filter.
                    var valueText = string.Empty;
                    var parentId = -1L;

                    if (_input.KeywordValue != null)
                    {
                        // A stored value that points to a predefined value shows that value's
                        // Alias and takes its parent; an id not found in DefinedValues leaves the
                        // text empty. For example, DefinedValueId 7 matching Alias "Red" with
                        // ParentId 3 gives the text "Red" and parent 3.
                        if (_input.KeywordValue.DefinedValueId != -1L)
                        {
                            var definedValue = _input.DefinedValues.FirstOrDefault(i => i.Id == _input.KeywordValue.DefinedValueId);

                            if (definedValue != null)
                            {
                                valueText = definedValue.Alias;
                                parentId = definedValue.ParentId;
                            }
                        }
                        else
                            valueText = _input.KeywordValue.Value;
                    }

                    // When nothing is stored, both ids default to -1.
                    Value = new TextKeywordValue { Id = _input.KeywordValue?.Id ?? -1L, DefinedValueId = _input.KeywordValue?.DefinedValueId ?? -1L, Value = valueText };

                    ValueEditor = new TextKeywordValueViewModel(new TextKeywordValueViewModelInput(_input.Keyword,
                        parentId,
                        _input.KeywordValue?.DefinedValueId ?? -1L,
                        valueText,
                        _input.MaxLength,
                        _input.Editable,
                        _input.AllowFreetext,
                        _input.DefinedValues.Select(i => new TextKeywordValue { DefinedValueId = i.Id, Value = i.Alias, ParentKeywordValueId = i.ParentId })
                            .ToList(),
                        async v =>
                        {
                            // The finally block ends the operation even when ValueUpdated throws.
                            OperationStarted();

                            try
                            {
                                // The editor sends (defined id, text). That pair is reordered into
                                // the three-part form ValueUpdated takes, with the current stored
                                // id first.
                                var valueUpdatedInput = new ValueTuple<long, string, long>(Value.Id, v.Item2, v.Item1);

                                // A null task from the delegate is replaced by a completed one, so
                                // the await always has a task.
                                await (_input.ValueUpdated?.Invoke(valueUpdatedInput) ?? Task.CompletedTask);

                                Value.Id = valueUpdatedInput.Item1;
                                Value.DefinedValueId = v.Item1;

                                ((TextKeywordValue) Value).Value = v.Item2;
                            }
                            finally
                            {
                                OperationEnded();
                            }

                            // Runs after the finally block, so command states are re-checked once
                            // the operation has ended.
                            CommandManager.InvalidateRequerySuggested();
                        }));
                    break;
                case KeywordDataType.Date:
                    DateTime? d = null;
                    var dateText = string.Empty;

                    if (_input.KeywordValue != null)
                    {
                        // The stored date is a tick count held as text: directly for a
                        // free-entered value (-1), or as the Alias of the predefined value it
                        // refers to.
                        var dateNumber = _input.KeywordValue.DefinedValueId == -1L ? _input.KeywordValue.Value : _input.DefinedValues.FirstOrDefault(i => i.Id == _input.KeywordValue.DefinedValueId)?.Alias;

                        dateText = dateNumber ?? string.Empty;
                    }

                    // Only non-blank numeric text becomes a date, read as UTC ticks; otherwise the
                    // date stays null. For example, "0" gives DateTime.MinValue as UTC.
                    if (!string.IsNullOrWhiteSpace(dateText) && TypeHelper.IsNumeric(dateText))
                        d = new DateTime(Convert.ToInt64(dateText), DateTimeKind.Utc);

                    Value = new DateKeywordValue { Id = _input.KeywordValue?.Id ?? -1L, DefinedValueId = _input.KeywordValue?.DefinedValueId ?? -1L, Value = d };

                    // The predefined dates are built by reading each Alias as a UTC tick count.
                    ValueEditor = new DateKeywordValueViewModel(new DateKeywordValueViewModelInput(_input.KeywordValue?.DefinedValueId ?? -1L,
                        d,
                        _input.Editable, _input.AllowFreetext,
                        _input.DefinedValues.Select(i => new DateKeywordValue { DefinedValueId = i.Id, Value = new DateTime(Convert.ToInt64(i.Alias), DateTimeKind.Utc) })
                            .ToList(),
                        async v =>
                        {
                            OperationStarted();

                            try
                            {
                                var valueUpdatedInput = new ValueTuple<long, string, long>(Value.Id, v.Item2, v.Item1);

                                await (_input.ValueUpdated?.Invoke(valueUpdatedInput) ?? Task.CompletedTask);

                                Value.Id = valueUpdatedInput.Item1;
                                // The tick text sent by the editor is parsed back into a UTC date
                                // for Value.
                                Value.DefinedValueId = v.Item1;
                                ((DateKeywordValue) Value).Value = new DateTime(Convert.ToInt64(v.Item2), DateTimeKind.Utc);
                            }
                            finally
                            {
                                OperationEnded();
                            }

                            CommandManager.InvalidateRequerySuggested();
                        }));
                    break;
            }

            // Re-checks all commands once the new editor is in place.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Date editors take no parent filter, so they ignore a parent change.
        /// </summary>
        public void UpdateParent(long parentKeywordValueId)
        {
            if (ValueEditor is TextKeywordValueViewModel textValueEditor)
            {
                textValueEditor.UpdateParent(parentKeywordValueId);
            }
        }
    }
}
