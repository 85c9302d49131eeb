using System;
using Welvidex.Opentree.Desktop.Common;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Only requires a non-blank value once the field has been edited. An untouched field always
    /// counts as valid.
    /// </summary>
    public class ValidateString : AbstractValidateText
    {
        public ValidateString(string value, Action valueHasChanged) : base(value, valueHasChanged)
        {

        }

        /// <summary>
        /// 'Focus' is a generic name covering 'GotFocus' and 'LostFocus', i.e. focus of the attached
        /// textbox changed. The parameter is also generic, it's 'true' if we gained focus; 'false' if we lost it.
        /// </summary>
        protected override void Focus(bool state)
        {
            // Focus gained and focus lost are handled the same way, so the state flag is ignored.
            this.Validate(base.IsDirty ? !string.IsNullOrWhiteSpace(base.Value) : true);
        }

        /// <summary>
        /// Re-validates the value on every key press.
        /// </summary>
        protected override void KeyPress(Key key)
        {
            base.Validate(base.IsDirty ? !string.IsNullOrWhiteSpace(base.Value) : true);
        }
    }
}
