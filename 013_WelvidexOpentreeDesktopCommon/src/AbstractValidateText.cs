/*
 * Holds an editable text value together with the value it started from, and tracks whether the
 * text is valid and whether to show an error. Focus changes and key releases from the view arrive
 * through two commands, and each one calls an overridable hook. By default the hook re-validates
 * with IsDirty as the result, updates IsValid and ShowError, and then runs the optional change
 * callback.
 */
using System;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    public abstract class AbstractValidateText : AbstractViewModel, IValidateText
    {
        #region Local Variables..

        private string _value;

        private bool _isValid;

        private bool _showError;

        #endregion

        #region Public Properties..

        public string CurrentValue { get; }
        public string Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Both sides are upper-cased and trimmed first, so " abc" against "ABC " gives "ABC"
        /// equals "ABC", which is not dirty. A null Value makes the left side null, and null ==
        /// false is false, so the value is never dirty. A null CurrentValue with Value "x" compares
        /// "X" to null, which is dirty.
        /// </summary>
        public bool IsDirty => Value?.ToUpper().Trim().Equals(CurrentValue?.ToUpper().Trim()) == false;

        public bool IsValid
        {
            get => _isValid;
            private set
            {
                _isValid = value;
                OnPropertyChanged("IsValid");
            }
        }

        public bool ShowError
        {
            get => _showError;
            private set
            {
                _showError = value;
                OnPropertyChanged("ShowError");
            }
        }

        public Action ValueHasChanged { get; }

        public ICommand FocusCommand { get; }

        public ICommand KeyUpCommand { get; }

        #endregion

        public AbstractValidateText(string value)
        {
            // Both properties start from the same string, so a new instance is not dirty. It
            // starts valid only when that string has non-whitespace text.
            Value = CurrentValue = value;
            IsValid = !string.IsNullOrWhiteSpace(Value);

            FocusCommand = new RelayCommand(o =>
            {
                if (o is bool focus)
                    Focus(focus);
            }, o => !IsBusy);

            KeyUpCommand = new RelayCommand(o =>
            {
                // Only a Key parameter is acted on. Tab, Enter, Escape and the arrow keys move
                // focus or the caret without editing, so they are ignored, and every other key
                // goes to KeyPress.
                if (o is Key key)
                    switch (key)
                    {
                        case Key.Tab:
                        case Key.Enter:
                        case Key.Escape:
                        case Key.Left:
                        case Key.Up:
                        case Key.Right:
                        case Key.Down:
                            break;

                        default:
                            KeyPress(key);
                            break;
                    }
            }, o => !IsBusy);
        }

        /// <summary>
        /// Sets the event for when the value has been changed.
        /// </summary>
        public AbstractValidateText(string value, Action valueHasChanged) : this(value)
        {
            // Only this constructor sets the callback. The one-argument constructor leaves it
            // null, so Validate's invoke does nothing in that case.
            ValueHasChanged = valueHasChanged ?? throw new ArgumentNullException("valueHasChanged");
        }

        /// <summary>
        /// Changes the valid state of the object 
        /// </summary>
        protected void Validate(bool isValid)
        {
            // IsDirty has no setter of its own, so its change is raised here by hand. The callback
            // runs last so that it sees the updated IsValid and ShowError.
            OnPropertyChanged("IsDirty");
            IsValid = isValid;
            ShowError = !IsValid;
            ValueHasChanged?.Invoke();
        }

        /// <summary>
        /// Validates the field when it's focus state is changed.
        /// </summary>
        protected virtual void Focus(bool state)
        {
            Validate(IsDirty);
        }

        /// <summary>
        /// Validates the field when a key is released.
        /// </summary>
        protected virtual void KeyPress(Key key)
        {
            Validate(IsDirty);
        }
    }
}
