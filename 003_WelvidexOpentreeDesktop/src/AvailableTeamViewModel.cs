namespace Welvidex.Opentree.Desktop
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// The view model that represents a team that has will be available to the user, it can be explicitlt allowed or inherited.
    /// </summary>
    public class AvailableTeamViewModel : AbstractViewModel
    {
        private string _name;
        private bool _isSelected;
        private bool _isInherited;

        /// <summary>The Team Id.</summary>
        public Guid Id { get; set; }

        /// <summary>Whether the Team has been explicitly been allowed on the folder when the view was initialised.</summary>
        public bool WasSelected { get; set; }

        /// <summary>The Team Name.</summary>
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>Whether the Team will be allowed on the folder.</summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>Whether the Team has been allowed via inheritance.</summary>
        public bool IsInherited
        {
            get => _isInherited;
            set
            {
                _isInherited = value;
                OnPropertyChanged(nameof(IsInherited));
            }
        }
    }
}
