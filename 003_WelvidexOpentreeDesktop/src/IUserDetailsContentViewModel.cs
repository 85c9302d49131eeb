/*
 * Describes the user details editor. Its aggregate supplies the messenger, a user editor factory,
 * units of work that create, update and fetch a user by id, one that fetches NT domains, and
 * validator factories for email and username. The view model exposes each editable field as a
 * validating wrapper: typed validators for username and email, and plain ValidateString for the
 * other text fields. It also exposes the security type, the domain choice and a save command.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Identity;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IUserDetailsContentViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<UserEditorViewModelInput, IUserEditorViewModel> UserEditorViewModel { get; set; }

        Func<CreateUserUowInput, Owned<ICreateUserUow>> CreateUserUow { get; set; }

        Func<UpdateUserUowInput, Owned<IUpdateUserUow>> UpdateUserUow { get; set; }

        Func<GetUserByIdUowInput, Owned<IGetUserByIdUow>> GetUserByIdUow { get; set; }

        Func<GetNtDomainsUowInput, Owned<IGetNtDomainsUow>> GetNtDomainsUow { get; set; }

        Func<ValidateEmailInput, IValidateEmail> ValidateEmail { get; set; }

        Func<ValidateUsernameInput, IValidateUsername> ValidateUsername { get; set; }
    }

    public interface IUserDetailsContentViewModel : ISettingsContainerViewModel
    {
        long UserId { get; }
        bool IsNotActiveUser { get; }
        IValidateUsername Username { get; set; }
        ValidateString Forename { get; set; }
        ValidateString Surname { get; set; }
        ValidateString Initials { get; set; }
        ValidateString Signature { get; set; }
        IValidateEmail Email { get; set; }
        SecurityType SecurityType { get; set; }
        ValidateString Location { get; set; }
        /// <summary>
        /// The domain appears twice, as a numeric DomainId and as an NtDomainDto, next to the
        /// NtDomains list.
        /// </summary>
        int DomainId { get; set; }
        IEnumerable<NtDomainDto> NtDomains { get; }

        NtDomainDto NtDomain { get; set; }
        
        IUserEditorViewModel UserEditor { get; set; }

        ICommand SaveCommand { get; }
    }
}
