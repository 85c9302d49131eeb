/*
 * Keeps the list of users shown in the settings screen, with one details view model per user.
 * NavigateTo loads domains and users in parallel, rebuilds Items on the dispatcher, and then lets
 * every item fill its own fields. Messenger notifications keep the list current afterwards: a
 * created user is added if missing and then selected, and a deleted one is removed. Changes to the
 * bound Items collection go through the dispatcher, and Dispose unregisters this object from the
 * messenger.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;

// responsible for the list of usernames on the LHS when clicking on Users option
namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class UsersListContentViewModel : AbstractViewModel, IUsersSettingsContentViewModel
#pragma warning disable IDISP002
#pragma warning restore IDISP002
    {
        private readonly IUsersSettingsContentViewModelAggregateService _ioc;
        private readonly UsersSettingsContentViewModelInput _input;
        /// <summary>
        /// Set only by NavigateTo and passed to every details view model created later, including
        /// new-user forms.
        /// </summary>
        private IEnumerable<NtDomainDto> _ntDomains;
        private IUserDetailsContentViewModel _selectedItem;

        public UsersListContentViewModel(IUsersSettingsContentViewModelAggregateService ioc, UsersSettingsContentViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // The blank user with id -1 opens the details form in add mode. The form is not added
            // to Items here; it appears in the list when a UserCreatedNotification arrives for its
            // id.
            AddUserCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    var newViewModel = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateUserDetailsContentViewModel.Invoke(new UserDetailsContentViewModelInput(_input.ViewId, -1, new UserDto { Username = string.Empty, Email = string.Empty }, _ntDomains, _input.RootModel, _input.Connection, _input.CancellationToken)), cancellationToken: _input.CancellationToken);

                    // Fills the form's validators before the page is shown.
                    await newViewModel.NavigateTo();
                    _ioc.ApplicationMessenger.Send(new GotoSettingMessage(newViewModel, _input.RootModel), _input.ViewId);
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);

            // Looks up the created id first, so a user already listed is selected rather than
            // added twice.
            _ioc.ApplicationMessenger.Register<UserCreatedNotification>(this, true, async n =>
             {

                 var matchingUserDetailsContentItemViewModel =
                     Items.FirstOrDefault(model => model.UserId == n.UserId);
                 if (matchingUserDetailsContentItemViewModel == null)
                 {
                     matchingUserDetailsContentItemViewModel = await _dispatcherProvider.InvokeAsync(() =>
                     {
                         var userDetailsContentViewModel = _ioc.CreateUserDetailsContentViewModel.Invoke(
                             new UserDetailsContentViewModelInput(_input.ViewId, n.UserId, n.User, _ntDomains, _input.RootModel, _input.Connection,
                                 _input.CancellationToken));
                         Items.Add(userDetailsContentViewModel);
                         return userDetailsContentViewModel;
                     }, cancellationToken: _input.CancellationToken);
                     // A newly added item fills its fields before it is selected.
                     await matchingUserDetailsContentItemViewModel.NavigateTo();
                 }
                 SelectedItem = matchingUserDetailsContentItemViewModel;
             }, true);
            _ioc.ApplicationMessenger.Register<UserDeletedNotification>(this, true, async n =>
             {
                 OperationStarted();
                 try
                 {
                     // A deletion for an id not in the list changes nothing.
                     var userViewModel = Items.FirstOrDefault(item => item.UserId == n.UserId);
                     if (userViewModel != null)
                     {
                         await _dispatcherProvider.InvokeAsync(() => Items.Remove(userViewModel), cancellationToken: _input.CancellationToken);
                     }
                 }
                 finally
                 {
                     OperationEnded();
                 }
             }, true);
        }

        public ICommand AddUserCommand { get; }

        public IUserDetailsContentViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }


        public IList<IUserDetailsContentViewModel> Items { get; } = new ObservableCollection<IUserDetailsContentViewModel>();

        public async Task Refresh()
        {
            OperationStarted();
            try
            {
                // Re-applies the default collection view's sorting and filtering to Items without
                // reloading any data.
                await _dispatcherProvider.InvokeAsync(() => { CollectionViewSource.GetDefaultView(Items).Refresh(); }, cancellationToken: _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }
        public async Task NavigateTo()
        {
            var getDomainsTask = _ioc.GetNtDomainsUow.Invoke(new GetNtDomainsUowInput(_input.Connection, _input.CancellationToken)).Run();
            var getUsersTask = _ioc.GetUsersUow.Invoke(new GetUsersUowInput(_input.Connection, _input.CancellationToken)).Run();
            // Both requests run concurrently. Awaiting both before reading Result means neither
            // Result read blocks, and a failure of either one surfaces here.
            await Task.WhenAll(getDomainsTask, getUsersTask);
            _ntDomains = getDomainsTask.Result.Domains;
            await _dispatcherProvider.InvokeAsync(() =>
            {
                Items.Clear();
                // Users flagged Deleted are skipped; for example, a map of ids 1, 2 and 3 where 2
                // is deleted yields two items. Clearing first drops the items from any earlier
                // navigation.
                foreach (KeyValuePair<long, UserDto> kv in getUsersTask.Result.Users.Where(u => !u.Value.Deleted))
                {
                    Items.Add(_ioc.CreateUserDetailsContentViewModel.Invoke(new UserDetailsContentViewModelInput(_input.ViewId, kv.Key, kv.Value, _ntDomains, _input.RootModel, _input.Connection, _input.CancellationToken)));
                }
            }, cancellationToken: _input.CancellationToken);
            // After the rebuild, the items load concurrently, and each one runs its own
            // NavigateTo.
            await Task.WhenAll(Items.Select(i => i.NavigateTo()));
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
                // Unregisters this object, which is the recipient passed to both Register calls in
                // the constructor.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
        #endregion DisposePattern
    }

    public class UsersSettingsContentViewModelInput
    {
        public Guid ViewId { get; }
        public ISettingsContainerViewModel RootModel { get; }
        public Welvidex.Opentree.IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public UsersSettingsContentViewModelInput(Guid viewId, ISettingsContainerViewModel rootModel, Welvidex.Opentree.IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty Guid is refused in the same way as a null root model or connection.
            if (viewId == Guid.Empty) throw new ArgumentNullException(nameof(viewId));
            ViewId = viewId;
            RootModel = rootModel ?? throw new ArgumentNullException(nameof(rootModel));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
