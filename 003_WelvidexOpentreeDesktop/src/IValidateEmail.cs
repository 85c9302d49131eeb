/*
 * Extends text validation for emails with flags for non-blank, in-use and invalid values. Its
 * aggregate supplies an email-exists unit of work.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IValidateEmailAggregateService
    {
        Func<EmailExistsUowInput, Owned<IEmailExistsUow>> EmailExistsUow { get; set; }
    }

    public interface IValidateEmail : IValidateText
    {
        bool IsNotNullOrWhiteSpace { get; }
        bool EmailInUse { get; }
        bool InvalidEmail { get; }
    }
}
