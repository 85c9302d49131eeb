/*
 * Backs the edit form for one user, either an existing account or a new one. Each field is wrapped
 * in a validator object that calls ValueHasChanged on edit, and that method recomputes the flag
 * that gates SaveCommand. NavigateTo fills the fields from the stored response through Update and
 * creates the user editor once. SaveCommand builds a DTO from the fields, creates or updates the
 * user remotely, and then runs Update again so the saved values become the new baseline.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class UserDetailsContentViewModel : AbstractViewModel, IUserDetailsContentViewModel
#pragma warning disable IDISP002
#pragma warning restore IDISP002
    {
        private readonly IUserDetailsContentViewModelAggregateService _ioc;
        private readonly UserDetailsContentViewModelInput _input;
        /// <summary>
        /// Holds the baseline the form compares against, plus the id. It is seeded from the input
        /// and its user is replaced on each save.
        /// </summary>
        private readonly GetUserResponse _user = new GetUserResponse();
        /// <summary>
        /// Kept so Dispose can detach the exact handler the constructor attached to this object's
        /// own PropertyChanged.
        /// </summary>
        private PropertyChangedEventHandler _valueChangedChanged;
        private bool _isAddUser;
        /// <summary>
        /// Written only by ValueHasChanged and read by SaveCommand's can-execute check.
        /// </summary>
        private bool _isValid;

        private IValidateUsername _username;
        private ValidateString _forename;
        private ValidateString _surname;
        private ValidateString _initials;
        private ValidateString _signature;
        private IValidateEmail _email;
        private SecurityType _securityType;
        private ValidateString _location;
        private ValidateString _localPath;
        private int _domainId;
        private NtDomainDto _ntDomain;
        private IUserEditorViewModel _userEditor;

        /// <summary>
        /// Read from _user, so after a new user is created this reports the id returned by the
        /// create call.
        /// </summary>
        public long UserId => _user?.UserId ?? -1;


        /// <summary>
        /// True for every user except the one the current connection is signed in as.
        /// </summary>
        public bool IsNotActiveUser => _input.Connection.Identity().Identity.UserId != UserId;

        public bool IsAddUser
        {
            get => _isAddUser;
            set
            {
                _isAddUser = value;
                OnPropertyChanged(nameof(IsAddUser));
            }
        }

        public IValidateUsername Username
        {
            get => _username;
            set
            {
                _username = value;
                OnPropertyChanged(nameof(Username));
            }
        }

        public ValidateString Forename
        {
            get => _forename;
            set
            {
                _forename = value;
                OnPropertyChanged(nameof(Forename));
            }
        }

        public ValidateString Surname
        {
            get => _surname;
            set
            {
                _surname = value;
                OnPropertyChanged(nameof(Surname));
            }
        }

        public ValidateString Initials
        {
            get => _initials;
            set
            {
                _initials = value;
                OnPropertyChanged(nameof(Initials));
            }
        }

        public ValidateString Signature
        {
            get => _signature;
            set
            {
                _signature = value;
                OnPropertyChanged(nameof(Signature));
            }
        }

        public IValidateEmail Email
        {
            get => _email;
            set
            {
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        public SecurityType SecurityType
        {
            get => _securityType;
            set
            {
                _securityType = value;
                OnPropertyChanged(nameof(SecurityType));
            }
        }

        public ValidateString LocalPath
        {
            get => _localPath;
            set
            {
                _localPath = value;
                OnPropertyChanged(nameof(LocalPath));
            }
        }
        public ValidateString Location
        {
            get => _location;
            set
            {
                _location = value;
                OnPropertyChanged(nameof(Location));
            }
        }

        public int DomainId
        {
            get => _domainId;
            set
            {
                _domainId = value;
                OnPropertyChanged(nameof(DomainId));
            }
        }
        public IUserEditorViewModel UserEditor
        {
            get => _userEditor;
            set
            {
                _userEditor = value;
                OnPropertyChanged(nameof(UserEditor));
            }
        }


        public IEnumerable<NtDomainDto> NtDomains => _input.NtDomains;

        public NtDomainDto NtDomain
        {
            get => _ntDomain;
            set
            {
                _ntDomain = value;
                OnPropertyChanged(nameof(NtDomain));
            }
        }

        public ICommand SaveCommand { get; }



        public UserDetailsContentViewModel(IUserDetailsContentViewModelAggregateService ioc, UserDetailsContentViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            _user.UserId = _input.UserId;
            _user.User = _input.User;
            // Takes the current field values as the user, then chooses create or update by
            // IsAddUser. OperationStarted and OperationEnded bracket the work, and the finally
            // block runs the second even if the unit of work throws. Exceptions are not caught
            // here.
            SaveCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    _user.User = GetUserDto();

                    if (IsAddUser)
                    {
                        var result = await _ioc.CreateUserUow.Invoke(new CreateUserUowInput(_user.User, _input.Connection, _input.CancellationToken)).Run();
                        // Storing the new id, when it is positive, lets the Update call below
                        // switch IsAddUser off, so later saves take the update path.
                        _user.UserId = result.UserId;
                    }
                    else
                    {
                        await _ioc.UpdateUserUow.Invoke(new UpdateUserUowInput(UserId, _user.User, _input.Connection, _input.CancellationToken)).Run();
                    }

                    // Rebuilds every validator from the saved DTO, so the saved values become the
                    // baseline and Save stays disabled until the next edit.
                    Update(_user);
                    ValueHasChanged();
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy && _isValid);
            // Field validators report their own edits, but NtDomain and SecurityType are plain
            // properties. This handler revalidates for those two names and returns early for every
            // other property change.
            _valueChangedChanged = (s, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(NtDomain):
                        // Picking a domain copies its id into DomainId, which is the value saved
                        // and compared.
                        DomainId = NtDomain.Id;
                        break;
                    case nameof(SecurityType):
                        break;
                    default:
                        return;
                }
                ValueHasChanged();
            };
            PropertyChanged += _valueChangedChanged;
        }

        public Task Refresh() => Task.CompletedTask;

        /// <summary>
        /// Runs on the dispatcher because Update replaces bound properties. The editor is created
        /// on the first call only and receives this view model, so its commands act on this user.
        /// </summary>
        public async Task NavigateTo() => await _dispatcherProvider.InvokeAsync(() =>
        {
            Update(_user);
            if (UserEditor == null)
            {
                UserEditor = _ioc.UserEditorViewModel.Invoke(new UserEditorViewModelInput(_input.ViewId, this, _input.UserMenuModel, _input.Connection, _input.CancellationToken));
            }
        }, cancellationToken: _input.CancellationToken);

        /// <summary>
        /// Copies only the form's current values into a new DTO, which becomes _user.User before
        /// the remote call.
        /// </summary>
        private UserDto GetUserDto()
        {
            return new UserDto
            {
                Username = Username.Value,
                Forename = Forename.Value,
                Surname = Surname.Value,
                Initials = Initials.Value,
                Signature = Signature.Value,
                Email = Email.Value,
                SecurityType = SecurityType,
                Location = Location.Value,
                LocalPath = LocalPath.Value,
                DomainId = DomainId
            };
        }

        private void Update(GetUserResponse item)
        {
            // Add mode follows from the id: the list passes -1 for a new user, and -1 < 1 gives
            // add mode, while a stored id such as 42 gives edit mode.
            IsAddUser = UserId < 1;
            // Each field gets a new validator seeded from the given user, with ValueHasChanged as
            // its callback, so earlier edits are discarded.
            Username = _ioc.ValidateUsername.Invoke(new ValidateUsernameInput(item.User.Username, ValueHasChanged, _input.Connection, _input.CancellationToken));
            Forename = new ValidateString(item.User.Forename, ValueHasChanged);
            Surname = new ValidateString(item.User.Surname, ValueHasChanged);
            Initials = new ValidateString(item.User.Initials, ValueHasChanged);
            Signature = new ValidateString(item.User.Signature, ValueHasChanged);
            Email = _ioc.ValidateEmail.Invoke(new ValidateEmailInput(item.User.Email, ValueHasChanged, _input.Connection, _input.CancellationToken));
            // A blank or whitespace location or local path is replaced with a default value before
            // its validator is built.
            Location = new ValidateString(string.IsNullOrWhiteSpace(item.User.Location) ? "UK" : item.User.Location, ValueHasChanged);
            LocalPath = new ValidateString(string.IsNullOrWhiteSpace(item.User.LocalPath) ? "c:\\opentree" : item.User.LocalPath,
                ValueHasChanged);
            // With no domains in the list, the domain fields are left untouched.
            if (NtDomains.Count() > 0)
            {
                // The stored domain is chosen when it is in the list, otherwise the first one. For
                // example, stored id 7 with listed ids 1 and 2 selects domain 1. Setting NtDomain
                // also fires the handler, which copies the id into DomainId and revalidates.
                NtDomain = (NtDomains.FirstOrDefault(n => n.Id == item.User.DomainId) ?? NtDomains.First());
                // Writing the chosen id back into the user also moves the baseline, so
                // ValueHasChanged does not treat a fallback domain as an unsaved change.
                _domainId = item.User.DomainId = NtDomain.Id;
            }
            // Assigned last, so its change notification runs ValueHasChanged once all fields are
            // in place.
            SecurityType = item.User.SecurityType;

        }

        /// <summary>
        /// Reads the validators directly, so Update must have created them first. The result is
        /// true when all six validated fields are valid and at least one field is dirty, or the
        /// security type or domain id differs from _user.User. For example, with every validator
        /// clean, changing only SecurityType still enables Save.
        /// </summary>
        private void ValueHasChanged()
        {
            _isValid = Username.IsValid && Forename.IsValid && Surname.IsValid && Initials.IsValid &&
             Signature.IsValid && Email.IsValid &&
                      (Username?.IsDirty == true || Forename?.IsDirty == true || Surname?.IsDirty == true ||
                      Initials?.IsDirty == true || Signature?.IsDirty == true || Email?.IsDirty == true ||
                      !SecurityType.Equals(_user.User.SecurityType) ||
                      Location?.IsDirty == true || LocalPath?.IsDirty == true || !DomainId.Equals(_user.User.DomainId));
        }

        #region DisposePattern

        public void Dispose()
        {
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
        /// <summary>

        /// Releases managed resources

        /// </summary>
        /// <param name="disposing">true: safe to free managed resources</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the field after detaching makes a second Dispose call do nothing.
                if (_valueChangedChanged != null)
                {
                    PropertyChanged -= _valueChangedChanged;
                    _valueChangedChanged = null;
                }
            }
        }

        #endregion DisposePattern
    }
}
