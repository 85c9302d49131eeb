/*
 * Application menu contract whose asynchronous Initialise takes a view id.
 */
using System;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IApplicationMenuViewModel : IApplicationMenu
    {
        Task Initialise(Guid viewId);
    }
}
