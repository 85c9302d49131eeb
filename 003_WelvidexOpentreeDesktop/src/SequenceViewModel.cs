/*
 * Represents one selectable sequence value: the text shown for it and the number it stands for,
 * each raising a change notification when set.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal class SequenceViewModel : AbstractViewModel, ISequenceViewModel
    {
        private string _text;
        private int _value;

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }
        public int Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }
    }
}
