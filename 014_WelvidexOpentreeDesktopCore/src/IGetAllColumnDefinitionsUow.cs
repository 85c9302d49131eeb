using System.Collections.Generic;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Reads every column definition a view can show.
    /// </summary>
    public interface IGetAllColumnDefinitionsUow : IUnitOfWork<GetAllColumnDefinitionsResponse>
    {
    }
}
