using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Input for live e-mail validation. The callback and the e-mail must both be non-null.
    /// </summary>
    public class ValidateEmailInput
    {
        public string Email { get; }
        public Action ValueHasChanged { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public ValidateEmailInput(string email, Action valueHasChanged, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            this.ValueHasChanged = valueHasChanged ?? throw new ArgumentNullException("valueHasChanged");
            this.Email = email ?? throw new ArgumentNullException("email");

            this.Connection = connection ?? throw new ArgumentNullException("connection");
            this.CancellationToken = cancellationToken;
        }
    }

    /// <summary>
    /// Checks an e-mail field in three ways: that it is not blank, that it is well formed, and that
    /// the server does not already have it.
    /// </summary>
    [IocType]
    internal class ValidateEmail : AbstractValidateText, IValidateEmail
    {
        private readonly IValidateEmailAggregateService _ioc;
        private readonly ValidateEmailInput _input;

        /// <summary>
        /// Is not null or white space (or empty)
        /// </summary>
        private bool _isNotNullOrWhiteSpace = true;
        /// <summary>
        /// Starts as true, so a field that was never typed in is not flagged as blank.
        /// </summary>
        public bool IsNotNullOrWhiteSpace
        {
            get
            {
                return this._isNotNullOrWhiteSpace;
            }
            private set
            {
                this._isNotNullOrWhiteSpace = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returned from the server if the email exists
        /// </summary>
        private bool _emailInUse;
        public bool EmailInUse
        {
            get
            {
                return this._emailInUse;
            }
            private set
            {
                this._emailInUse = value;
                this.OnPropertyChanged();
            }
        }

        private bool _invalidEmail;
        public bool InvalidEmail
        {
            get
            {
                return this._invalidEmail;
            }
            private set
            {
                this._invalidEmail = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Built once and shared by all instances. The pattern is matched ignoring case.
        /// </summary>
        private static readonly Regex ValidEmailRegex = CreateValidEmailRegex();

        private static Regex CreateValidEmailRegex()
        {
            // Quoted or plain local parts are allowed. The local part may not start or end with a
            // dot or contain two dots in a row, and the domain must end in a dot followed by
            // letters.
            string validEmailPattern = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|"
                + @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)"
                + @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";

            return new Regex(validEmailPattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The base constructor reads input.Email before the null checks in this body run.
        /// </summary>
        public ValidateEmail(IValidateEmailAggregateService ioc, ValidateEmailInput input) : base(input.Email, input.ValueHasChanged)
        {
            if (ioc == null)
            {
                throw new ArgumentNullException("ioc");
            }

            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            this._ioc = ioc;
            this._input = input;
        }

        /// <summary>
        /// 'Focus' is a generic name covering 'GotFocus' and 'LostFocus', i.e. focus of the attached
        /// textbox changed. The parameter is also generic, it's 'true' if we gained focus; 'false' if we lost it.
        /// No request is made when focus is gained and the value is already considered valid.
        /// </summary>
        protected override async void Focus(bool state)
        {
            // When focus is gained on a value already valid, the server is not asked. Otherwise
            // the server is checked, which can still return false without a request.
            bool emailInUse = state && this.IsValid ? false : await this.IsEmailInUse();

            this.EmailInUse = emailInUse;
            // A malformed value is reported on focus loss, or on focus gain while the value is not
            // valid.
            this.InvalidEmail = (state == false || this.IsValid == false) && this.IsEmailValid == false;

            this.Validate(this.IsNotNullOrWhiteSpace && this.EmailInUse == false && this.InvalidEmail == false);
        }

        /// <summary>
        /// Re-validates the value on every key press.
        /// </summary>
        protected override async void KeyPress(Key key)
        {
            // Old errors are cleared first, so nothing stale shows while the server check is
            // running.
            this.EmailInUse = this.InvalidEmail = false;
            // Value must not be null here, because Trim is called before the blank check.
            this.IsNotNullOrWhiteSpace = string.IsNullOrWhiteSpace(this.Value.Trim()) == false;

            // This is async void, so a failed server check is caught here and leaves the
            // validation as it was.
            bool emailInUse;
            try
            {
                emailInUse = await this.IsEmailInUse();
            }
            catch (Exception)
            {
                return;
            }
            this.Validate(this.IsNotNullOrWhiteSpace && this.IsEmailValid && emailInUse == false);
        }

        /// <summary>
        /// The server is asked only when the value is well formed and has changed. A malformed or
        /// untouched value reports not in use.
        /// </summary>
        private async Task<bool> IsEmailInUse()
        {
            // Check if the email exists on the server (only check if we are allowed to)
            bool emailInUse = this.IsEmailValid == false || this.IsDirty == false
                ? false
                : (await ((IOwned<IUnitOfWork<bool>>)this._ioc.EmailExistsUow(
                        new EmailExistsUowInput(
                            this.Value.Trim(),
                            this._input.Connection,
                            this._input.CancellationToken))).Run<bool>());

            return emailInUse;
        }

        private bool IsEmailValid
        {
            get
            {
                return this.IsNotNullOrWhiteSpace == false ? false : ValidEmailRegex.IsMatch(this.Value.Trim());
            }
        }
    }
}
