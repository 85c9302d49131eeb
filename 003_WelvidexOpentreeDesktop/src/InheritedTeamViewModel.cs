namespace Welvidex.Opentree.Desktop
{
    using System;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// The view model that represents a team on a folder this is set up with inheritance enabled.
    /// </summary>
    internal class InheritedTeamViewModel
        : AbstractViewModel, IInheritedTeamViewModel
    {
        /// <summary>
        /// Values are given through the constructor. The setters still notify so the bindings
        /// refresh if they change later.
        /// </summary>
        private string _name;
        private bool _isBlocked;

        /// <summary>The Team Id.</summary>
        public Guid Id { get; set; }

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

        /// <summary>Whether the Team is blocked by another folder.</summary>
        public bool IsBlocked
        {
            get => _isBlocked;
            set
            {
                _isBlocked = value;
                OnPropertyChanged(nameof(IsBlocked));
            }
        }

        /// <summary>Instantiates a new instance of the class.</summary>
        /// <param name="id">The id of the team.</param>
        /// <param name="name">The name of the team.</param>
        /// <param name="isBlocked">Whether the team is blocked by another folder.</param>
        public InheritedTeamViewModel(Guid id, string name, bool isBlocked)
        {
            Id = id;
            Name = name;
            IsBlocked = isBlocked;
        }
    }
}
