using System.Collections.Generic;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Creates a column configuration.
    /// </summary>
    public interface ICreateColumnConfigurationUow : IUnitOfWork<ColumnConfiguration>
    {
    }
}
