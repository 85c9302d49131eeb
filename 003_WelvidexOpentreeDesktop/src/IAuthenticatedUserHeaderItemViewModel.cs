/*
 * Header item contract holding a settable open flag, a read-only cluster identity element and an
 * account setting command.
 */
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IAuthenticatedUserHeaderItemViewModel : IViewModel
    {
        bool IsOpen { get; set; }

        IClusterIdentityElement ClusterIdentityElement { get; }

        ICommand AccountSettingCommand { get; }
    }
}
