using System.Collections.Generic;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Creates a view on the server.
    /// </summary>
    public interface ICreateViewUow : IUnitOfWork<CreateViewResponse>
    {
    }
}
