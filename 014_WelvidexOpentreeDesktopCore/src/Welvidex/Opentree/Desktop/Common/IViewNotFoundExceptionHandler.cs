using Welvidex.Opentree.Application;
using Welvidex.Opentree.WebApi;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Handles faults the service raises when a view cannot be found.
    /// </summary>
    public interface IViewNotFoundExceptionHandler
    {
        /// <summary>
        /// Handles the specific exception, re-creating the view when possible.
        /// </summary>
        /// <param name="ex">The ex.</param>
        Task HandleException(WebApiFaultException<ViewNotFoundFault> ex);
    }
}
