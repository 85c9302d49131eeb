using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Input for live username validation. All reference arguments are required.
    /// </summary>
    public class ValidateUsernameInput
    {
        public string Username { get; }
        public Action ValueHasChanged { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public ValidateUsernameInput(string username, Action valueHasChanged, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            this.Username = username ?? throw new ArgumentNullException("username");
            this.ValueHasChanged = valueHasChanged ?? throw new ArgumentNullException("valueHasChanged");

            this.Connection = connection ?? throw new ArgumentNullException("connection");
            this.CancellationToken = cancellationToken;
        }
    }

    /// <summary>
    /// A username counts as valid when it is not blank and the server does not already have it.
    /// </summary>
    [IocType]
    internal class ValidateUsername : AbstractValidateText, IValidateUsername
    {
        private readonly IValidateUsernameAggregateService _ioc;
        private readonly ValidateUsernameInput _input;

        /// <summary>
        /// Is not null or white space (or empty)
        /// </summary>
        private bool _isNotNullOrWhiteSpace;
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
        /// Returned from the server if username exists
        /// </summary>
        private bool _usernameInUse;
        public bool UsernameInUse
        {
            get
            {
                return this._usernameInUse;
            }
            private set
            {
                this._usernameInUse = value;
                this.OnPropertyChanged();
            }
        }

        public ValidateUsername(IValidateUsernameAggregateService ioc, ValidateUsernameInput input) : base(input.Username, input.ValueHasChanged)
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
        /// No request is made here; the last known result is reused.
        /// </summary>
        protected override void Focus(bool state)
        {
            // Unlike the key path, this never asks the server. The in-use flag from the last key
            // press is reused.
            this.IsNotNullOrWhiteSpace = string.IsNullOrWhiteSpace(base.Value) == false;
            this.Validate(base.IsDirty ? this.IsNotNullOrWhiteSpace && this.UsernameInUse == false : true);
        }

        /// <summary>
        /// Re-validates the value on every key press.
        /// </summary>
        protected override async void KeyPress(Key key)
        {
            this.IsNotNullOrWhiteSpace = string.IsNullOrWhiteSpace(base.Value) == false;
            // The server is asked only for a non-blank value. A blank value clears the in-use flag
            // without a request.
            try
            {
                this.UsernameInUse = this.IsNotNullOrWhiteSpace && await this.IsUsernameInUse();
            }
            catch (Exception)
            {
                // This is async void, so a failed server check is caught here and leaves the
                // validation as it was.
                return;
            }

            // An untouched field is always valid, so the initial value is never rejected.
            this.Validate(base.IsDirty ? this.IsNotNullOrWhiteSpace && this.UsernameInUse == false : true);
        }

        /// <summary>
        /// The name is trimmed before it is sent, so " bob " is checked as "bob".
        /// </summary>
        private async Task<bool> IsUsernameInUse()
        {
            // Check if the user name exists on the server (only check if we are allowed to)
            bool usernameInUse = this.IsNotNullOrWhiteSpace == false || this.IsDirty == false
                ? false
                : await ((IOwned<IUnitOfWork<bool>>)this._ioc.UserNameExistsUow(
                        new UserNameExistsUowInput(
                            this.Value.Trim(),
                            this._input.Connection,
                            this._input.CancellationToken))).Run<bool>();

            return usernameInUse;
        }
    }
}
