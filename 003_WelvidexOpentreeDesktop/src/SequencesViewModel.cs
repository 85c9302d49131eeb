/*
 * Represents one sequence part of a numbering form: its range, format tag, text options, the
 * values still free and the chosen one. Increment and Decrement move the choice through
 * AvailableValues and then ask the owning numbering view model to recompute this and later
 * sequences and rebuild the formatted name. GetSequenceText renders a value as the text placed
 * into the name.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    internal class SequencesViewModel : AbstractViewModel, ISequencesViewModel
    {
        /// <summary>
        /// Set by the numbering view model or the step commands; it can be null when no value is
        /// free.
        /// </summary>
        private ISequenceViewModel _currentValue;
        private int _rangeStart;
        private int _rangeEnd;
        private string _formatTag;
        private int _index;

        /// <summary>
        /// Back reference used after each step; when null, a step changes only this object.
        /// </summary>
        public INumberingViewModel NumberingViewModel { get; set; }

        public string FormatTag
        {
            get => _formatTag;
            set
            {
                _formatTag = value;
                OnPropertyChanged(nameof(FormatTag));
            }
        }
        /// <summary>
        /// Position of this part among the sequences; the numbering view model relies on it to
        /// start recomputing here.
        /// </summary>
        public int Index
        {
            get => _index;
            set
            {
                _index = value;
                OnPropertyChanged(nameof(Index));
            }
        }
        public int RangeStart
        {
            get => _rangeStart;
            set
            {
                _rangeStart = value;
                OnPropertyChanged(nameof(RangeStart));
            }
        }
        public int RangeEnd
        {
            get => _rangeEnd;
            set
            {
                _rangeEnd = value;
                OnPropertyChanged(nameof(RangeEnd));
            }
        }
        public ISequenceViewModel CurrentValue
        {
            get => _currentValue;
            set
            {
                _currentValue = value;
                OnPropertyChanged(nameof(CurrentValue));
            }
        }
        public ICommand Increment { get; }
        public ICommand Decrement { get; }

        public ObservableCollection<ISequenceViewModel> AvailableValues { get; } = new ObservableCollection<ISequenceViewModel>();
        public int Padding { get; set; }
        public SequenceDataType SequenceType { get; set; }
        public TextStyle TextStyle { get; set; }

        public SequencesViewModel()
        {
            this.Increment = new RelayCommand(o => IncrementImpl());
            this.Decrement = new RelayCommand(o => DecrementImpl());
        }

        private void IncrementImpl()
        {
            // Steps through AvailableValues by position rather than by numeric value, so issued
            // values are skipped. A current value no longer in the list steps to the first one,
            // and an empty list does nothing.
            var availableValue = this.AvailableValues.FirstOrDefault(v => v.Value == this.CurrentValue.Value);
            // The item is found by Value and then located, since AvailableValues is rebuilt with
            // new objects and CurrentValue may be an older instance with the same number.
            var currentIndex = this.AvailableValues.IndexOf(availableValue); 
            var nextIndex = currentIndex + 1;
            Log.Verbose($"{this}: Increment to ${this.AvailableValues.Count} > ${nextIndex}");
            if (this.AvailableValues.Count > nextIndex)
            {
                this.CurrentValue = this.AvailableValues[nextIndex];
                // Recomputing sequences before the format means later parts already hold their
                // reset values when the name is rebuilt.
                this.NumberingViewModel?.UpdateAvailableSequences(this);
                this.NumberingViewModel?.UpdateFormat();
            }
        }
        private void DecrementImpl()
        {
            // CurrentValue must be set whenever AvailableValues is non-empty, since the lookup
            // reads its Value. A value not in the list gives index -1, so prevIndex is -2 and
            // nothing changes.
            var availableValue = this.AvailableValues.FirstOrDefault(v => v.Value == this.CurrentValue.Value);
            var currentIndex = this.AvailableValues.IndexOf(availableValue);
            var prevIndex = currentIndex - 1;
            Log.Verbose($"{this}: Decrement to prevIndex >= 0");
            if (prevIndex >= 0)
            {
                this.CurrentValue = this.AvailableValues[prevIndex];
                this.NumberingViewModel?.UpdateAvailableSequences(this);
                this.NumberingViewModel?.UpdateFormat();
            }
        }

        /// <summary>
        /// -1 gives N/A; integers are zero padded to Padding digits, so Padding 3 turns 7 into 007;
        /// string values go through CustomConvert.ToBase26 and then upper or lower case per
        /// TextStyle. Any other TextStyle or SequenceType gives an empty string, which then
        /// replaces the tag with nothing.
        /// </summary>
        public static string GetSequenceText(ISequencesViewModel sequenceDefinition, int value)
        {
            if (sequenceDefinition == null)
            {
                throw new ArgumentNullException(nameof(sequenceDefinition));
            }
            try
            {
                if (value == -1) // Special case for N/A
                {
                    return "N/A";
                }
                if (sequenceDefinition != null)
                {
                    switch (sequenceDefinition.SequenceType)
                    {
                        case SequenceDataType.SequenceInteger:
                            return string.Format($"{{0:{new string('0', sequenceDefinition.Padding)}}}", value);
                        case SequenceDataType.SequenceString:
                            var result = CustomConvert.ToBase26(value);
                            switch (sequenceDefinition.TextStyle)
                            {
                                case TextStyle.UpperCase:
                                    return result.ToUpperInvariant();
                                case TextStyle.LowerCase:
                                    return result.ToLowerInvariant();
                                default:
                                    break;
                            }
                            break;
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so callers still see the exception.
                Log.Warning($"{nameof(SequencesViewModel)}: Failed to get sequence text");
                Log.Error(ex.ToString());
                throw;
            }
        }
    }
}
