using System.Collections.Generic;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Reads the column configurations a view can select.
    /// </summary>
    public interface IGetAvailableColumnConfigurationsUow : IUnitOfWork<GetAvailableColumnConfigurationsResponse>
    {
    }
}
