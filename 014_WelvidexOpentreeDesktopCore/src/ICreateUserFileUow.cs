using System.Collections.Generic;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Creates a user file record and its transfer ticket.
    /// </summary>
    public interface ICreateUserFileUow : IUnitOfWork<CreateUserFileResponse>
    {
    }
}
