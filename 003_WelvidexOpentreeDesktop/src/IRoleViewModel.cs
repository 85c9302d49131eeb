/*
 * Contract for a role view model: settable Name, Description and IsExpanded, the read-only role
 * and team DTOs, member and right lists, and a workflow rights view model, all filled after an
 * awaited Initialise.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IRoleViewModel : IViewModel, INotifyPropertyChanged
    {
        string Description { get; set; }

        string Name { get; set; }

        bool IsExpanded { get; set; }

        RoleDto RoleDto { get; }

        TeamDto TeamDto { get; }

        IList<RoleMemberDto> Members { get; }

        IList<RightDto> Rights { get; }

        IManageWorkflowRightsViewModel WorkflowRights { get; }

        ICommand DeleteRoleCommand { get; }

        /// <summary>
        /// These change commands sit beside the settable Name and Description, so a binding may use
        /// the setter, the command, or both.
        /// </summary>
        ICommand DescriptionChangedCommand { get; }

        ICommand NameChangedCommand { get; }

        Task Initialise();
    }
}
