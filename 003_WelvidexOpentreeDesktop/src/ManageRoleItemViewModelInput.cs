/*
 * Bundles the construction arguments for a role item view model and checks them once, so the item
 * can use its view id, role, delete command and connection without null checks.
 */
using System;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public class ManageRoleItemViewModelInput
    {
        public Guid ViewId { get; }
        public IRoleViewModel RoleModel { get; }
        public ICommand DeleteRoleCommand { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public ManageRoleItemViewModelInput(
            Guid viewId,
            IRoleViewModel roleModel,
            ICommand deleteRoleCommand,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                // An empty Guid is rejected as if it were null, so the exception is
                // ArgumentNullException and not ArgumentException.
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            DeleteRoleCommand = deleteRoleCommand ?? throw new ArgumentNullException(nameof(deleteRoleCommand));
            RoleModel = roleModel ?? throw new ArgumentNullException(nameof(roleModel));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // A CancellationToken is a struct and is stored without checks; a default token never
            // signals cancellation.
            CancellationToken = cancellationToken;
        }
    }
}
