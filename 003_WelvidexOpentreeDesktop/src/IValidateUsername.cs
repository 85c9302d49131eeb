/*
 * Extends text validation for usernames with non-blank and in-use flags. Its aggregate supplies a
 * unit of work that checks whether a user name exists.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IValidateUsernameAggregateService
    {
        Func<UserNameExistsUowInput, Owned<IUserNameExistsUow>> UserNameExistsUow { get; set; }
    }

    public interface IValidateUsername : IValidateText
    {
        bool IsNotNullOrWhiteSpace { get; }
        bool UsernameInUse { get; }
    }
}
