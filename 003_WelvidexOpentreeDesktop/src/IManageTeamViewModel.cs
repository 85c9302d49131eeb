using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Team settings page with editable name and description and a list of roles.
    /// </summary>
    public interface IManageTeamViewModel : ISettingsContainerViewModel, IViewModel, INotifyPropertyChanged
    {
        #region public properties
        /// <summary>
        /// The team description
        /// </summary>
        string TeamDescription { get; set; }

        /// <summary>
        /// The team name
        /// </summary>
        string TeamName { get; set; }

        /// <summary>
        /// Whether the team name label has focus
        /// </summary>
        bool HasTeamNameFocus { get; set; }

        /// <summary>
        /// The roles list
        /// </summary>
        IList<IManageRoleItemViewModel> Roles { get; }
        #endregion

        #region commands
        /// <summary>
        /// Edit the team name
        /// </summary>
        ICommand TeamNameCommand { get; }
        /// <summary>
        /// Edit the team description
        /// </summary>
        ICommand TeamDescriptionCommand { get; }

        /// <summary>
        /// Adds a role to a team
        /// </summary>
        ICommand AddRoleCommand { get; }

        /// <summary>
        /// Remove a role from a team
        /// </summary>
        ICommand DeleteRoleCommand { get; }
        #endregion
    }
}
