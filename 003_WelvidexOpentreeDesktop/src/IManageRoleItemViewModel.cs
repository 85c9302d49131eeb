using System.ComponentModel;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;
using System.Windows.Input;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// One role row in team management, with its name, description, rights and members, shown as a
    /// concertina entry.
    /// </summary>
    public interface IManageRoleItemViewModel : IViewModel, INotifyPropertyChanged, IConcertinaControl
    {
        #region public properties
        /// <summary>
        /// Whether the name label has focus
        /// </summary>
        bool HasNameFocus { get; set; }

        /// <summary>
        /// The role name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// The role description
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// The role model
        /// </summary>
        IRoleViewModel RoleModel { get; }

        /// <summary>
        /// Selects teams for the role
        /// </summary>
        bool MemberListIsOpen { get; set; }

        /// <summary>
        /// Selects rights for the role
        /// </summary>
        bool RightListIsOpen { get; set; }

        /// <summary>
        /// Add the selected right to the role
        /// </summary>
        Task<RightDto> AddRight(RightDto dto);

        /// <summary>
        /// Remove the selected right from the role
        /// </summary>
        Task RemoveRight(RightDto dto);
        #endregion
        #region commands
        /// <summary>
        /// Edit the role description
        /// </summary>
        ICommand DescriptionCommand { get; }

        /// <summary>
        /// Delete the role
        /// </summary>
        ICommand DeleteRoleCommand { get; }

        /// <summary>
        /// Delete a right from the role
        /// </summary>
        ICommand RemoveRightCommand { get; }

        /// <summary>
        /// Remove a right or team from a role
        /// </summary>
        ICommand RemoveMemberCommand { get; }

        /// <summary>
        /// Called when a Team is added to, or removed from, a Role
        /// </summary>
        ICommand MemberListChangedCommand { get; }

        /// <summary>
        /// Called when a Right is added to, or removed from, a Role
        /// </summary>
        ICommand RightsListChangedCommand { get; }

        /// <summary>
        /// Called when the role name loses focus
        /// </summary>
        ICommand NameLostFocusCommand { get; }

        /// <summary>
        /// Called when the enter key is pressed in the name field
        /// </summary>
        ICommand NameEnterKeyCommand { get; }
        #endregion
    }
}
