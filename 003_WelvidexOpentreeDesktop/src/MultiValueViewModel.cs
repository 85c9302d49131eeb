/*
 * Edits a keyword that can hold several values. It offers an editor for the next value, the list
 * of values already stored, and commands to add and delete entries. Initialise builds a text
 * editor for string and integer keywords or a date editor for date keywords, and fills Values from
 * the stored values. AddItem saves the editor's current value through the ValueAdded delegate and
 * appends it with the returned id. DeleteItem calls ValueDeleted for the selected entry and then
 * removes it from the list. Both commands change Values on the dispatcher and mark the model busy
 * while they run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Everything the editor needs from its keyword. The two delegates do the saving, and the token
    /// cancels the dispatcher calls.
    /// </summary>
    public class MultiValueViewModelInput
    {
        public MultiValueViewModelInput(
            ObjectKeyword keyword,
            KeywordDataType dataType,
            int maxLength,
            bool allowFreetext,
            bool editable,
            System.Collections.Generic.IList<DefinedKeywordValueDto> definedValues,
            System.Collections.Generic.IList<ObjectKeywordValue> keywordValues,
            Func<(string Value, long ParentKeywordValueId), Task<long>> valueAdded,
            Func<long, Task> valueDeleted,
            System.Threading.CancellationToken cancellationToken)
        {
            Keyword = keyword ?? throw new ArgumentNullException(nameof(keyword));
            DataType = dataType;
            MaxLength = maxLength;
            AllowFreetext = allowFreetext;
            Editable = editable;
            DefinedValues = definedValues ?? throw new ArgumentNullException(nameof(definedValues));
            KeywordValues = keywordValues ?? throw new ArgumentNullException(nameof(keywordValues));
            ValueAdded = valueAdded ?? throw new System.ArgumentNullException(nameof(valueAdded));
            ValueDeleted = valueDeleted ?? throw new System.ArgumentNullException(nameof(valueDeleted));
            CancellationToken = cancellationToken;
        }

        public ObjectKeyword Keyword { get; }
        public KeywordDataType DataType { get; }

        public int MaxLength { get; }
        public bool AllowFreetext { get; }
        public bool Editable { get; }

        /// <summary>
        /// The fixed choices for this keyword; for date keywords each Alias holds a tick count.
        /// </summary>
        public IList<DefinedKeywordValueDto> DefinedValues { get; }

        public System.Collections.Generic.IList<ObjectKeywordValue> KeywordValues { get; }

        /// <summary>
        /// Receives the value text and an id, and returns the stored value's new id.
        /// </summary>
        public Func<(string Value, long ParentKeywordValueId), Task<long>> ValueAdded { get; }
        public Func<long, Task> ValueDeleted { get; }
        public System.Threading.CancellationToken CancellationToken { get; }
    }

    [Autofac.Extras.Bootstrap.IocType]
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class MultiValueViewModel : AbstractViewModel, IMultiValueViewModel
    {
        private readonly MultiValueViewModelInput _input;
        private IKeywordValueEditorViewModel _valueEditor;

        /// <summary>
        /// The entry picked in the list; DeleteItem acts on it and can run only while it is not
        /// null.
        /// </summary>
        private IKeywordValue _selectedValue;

        public IKeywordValueEditorViewModel ValueEditor
        {
            get { return _valueEditor; }
            set
            {
                _valueEditor = value;
                OnPropertyChanged(nameof(ValueEditor));
            }
        }

        public IKeywordValue SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                _selectedValue = value;
                OnPropertyChanged(nameof(SelectedValue));
            }
        }

        public ObservableCollection<IKeywordValue> Values { get; } = new ObservableCollection<IKeywordValue>();

        public ICommand AddItem { get; }
        public ICommand DeleteItem { get; }

        //ctor
        public MultiValueViewModel(MultiValueViewModelInput input)
        {
            _input = input ?? throw new System.ArgumentNullException(nameof(input));

            AddItem = new RelayCommand(async o =>
            {
                // ReSharper disable once MethodHasAsyncOverload
                OperationStarted();
                long valueId;
                try
                {
                    // The editor's value is read once, before the save, so the entry added to the
                    // list is the one that was sent.
                    var currentSelection = ValueEditor.GetValue();

                    // The editor's Id goes in the ParentKeywordValueId slot of the tuple. The id
                    // that comes back becomes the new entry's Id, and is -1 if ValueAdded returned
                    // that.
                    valueId = await (_input.ValueAdded?.Invoke((currentSelection.Value, currentSelection.Id)) ?? System.Threading.Tasks.Task.FromResult(-1L));

                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        // Data types other than these three add no entry to Values, although
                        // ValueAdded has already run.
                        switch (_input.DataType)
                        {
                            case KeywordDataType.String:
                            case KeywordDataType.Integer:
                                Values.Add(new TextKeywordValue
                                {
                                    Id = valueId,
                                    DefinedValueId = currentSelection.Id,
                                    Value = currentSelection.Value
                                });
                                break;
                            case KeywordDataType.Date:
                                // A date editor gives its value as a tick count in text, read as
                                // UTC. Text that is not a number makes Convert.ToInt64 throw,
                                // after the value has already been saved.
                                Values.Add(new DateKeywordValue
                                {
                                    Id = valueId,
                                    DefinedValueId = currentSelection.Id,
                                    Value = new DateTime(Convert.ToInt64(currentSelection.Value), DateTimeKind.Utc)
                                });
                                break;
                        }
                    }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                }
                finally
                {
                    // ReSharper disable once MethodHasAsyncOverload
                    OperationEnded();
                }

                // Runs after the busy state ends so WPF asks both commands again whether they can
                // run; an exception above skips it.
                CommandManager.InvalidateRequerySuggested();
            }, o => !base.IsBusy && ValueEditor.Validate());

            // Adding needs an idle model and a value that passes the editor's validation; deleting
            // needs an idle model and a selected entry.
            DeleteItem = new RelayCommand(async o =>
            {
                // ReSharper disable once MethodHasAsyncOverload
                OperationStarted();
                try
                {
                    // The delete is saved first, so if it throws, the entry stays in the list and
                    // the selection is kept.
                    await (_input.ValueDeleted?.Invoke(SelectedValue.Id) ?? System.Threading.Tasks.Task.CompletedTask);

                    // The deleted value is taken out of the list, whether it was typed in or
                    // picked from the defined values.
                    var itemToRemove = Values.FirstOrDefault(i => i.Id == SelectedValue.Id);
                    if (itemToRemove != null)
                    {
                        await _dispatcherProvider.InvokeAsync(() => this.Values.Remove(itemToRemove), System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);                            
                    }

                    // Clearing the selection disables DeleteItem until another entry is picked.
                    SelectedValue = null;

                    CommandManager.InvalidateRequerySuggested();
                }
                finally
                {
                    // ReSharper disable once MethodHasAsyncOverload
                    OperationEnded();
                }
            }, o => !base.IsBusy && SelectedValue != null);
        }

        public void Initialise()
        {
            switch (_input.DataType)
            {
                case KeywordDataType.String:
                case KeywordDataType.Integer:
                    // The editor starts empty with -1 ids. Each defined value becomes a choice
                    // whose Alias is the text and whose ParentId is kept as its parent value id.
                    this.ValueEditor = new TextKeywordValueViewModel(new TextKeywordValueViewModelInput(_input.Keyword, -1L, -1, 
                        string.Empty, _input.MaxLength, _input.Editable, _input.AllowFreetext, 
                        _input.DefinedValues
                            .Select(i => new TextKeywordValue { DefinedValueId = i.Id, Value = i.Alias, ParentKeywordValueId = i.ParentId })
                            .ToList(), null));

                    if (_input.KeywordValues != null)
                    {
                        foreach (var kw in _input.KeywordValues)
                        {
                            this.Values.Add(new TextKeywordValue
                            {
                                Id = kw.Id,
                                DefinedValueId = kw.DefinedValueId,
                                Value = kw.Value
                            });
                        }
                    }
                    break;
                case KeywordDataType.Date:
                    // Each defined date's Alias is read as UTC ticks; an alias that is not a whole
                    // number makes Convert.ToInt64 throw, and Initialise fails.
                    this.ValueEditor = new DateKeywordValueViewModel(new DateKeywordValueViewModelInput(-1L, default,
                        _input.Editable, _input.AllowFreetext,
                        _input.DefinedValues
                            .Select(i => new DateKeywordValue { DefinedValueId = i.Id, Value = new DateTime(Convert.ToInt64(i.Alias), DateTimeKind.Utc) })
                            .ToList(), null));

                    if (_input.KeywordValues != null)
                    {
                        foreach (var kw in _input.KeywordValues)
                        {
                            DateTime? value = null;

                            // A typed value (DefinedValueId -1) uses its own text. A chosen one
                            // takes the Alias of its defined value, or an empty string when no
                            // defined value has that id, for example DefinedValueId 7 with no
                            // defined value 7.
                            var keywordValue = kw.DefinedValueId == -1 ?
                                kw.Value :
                                _input.DefinedValues.FirstOrDefault(i => i.Id == kw.DefinedValueId)?.Alias ?? string.Empty;

                            // Text that is blank or not numeric leaves Value null, so the entry is
                            // still listed but holds no date.
                            if (!string.IsNullOrWhiteSpace(keywordValue) && TypeHelper.IsNumeric(keywordValue))
                            {
                                value = new DateTime(Convert.ToInt64(keywordValue), DateTimeKind.Utc);
                            }

                            this.Values.Add(new DateKeywordValue
                            {
                                Id = kw.Id,
                                DefinedValueId = kw.DefinedValueId,
                                Value = value
                            });
                        }
                    }
                    break;
            }

            // The commands exist before the editor does; this makes WPF check them again now that
            // the editor is set.
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
