using System.Security.Principal;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Logs a Windows user on with a user name, password and domain.
    /// </summary>
    public interface IGetWindowsIdentityCommand : ICommand<WindowsIdentity>
    {
    }
}
