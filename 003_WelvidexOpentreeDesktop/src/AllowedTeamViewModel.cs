namespace Welvidex.Opentree.Desktop
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// The view model that represents a team that has been allowed access to the folder.
    /// All external dependencies have been abstracted, that allows for simple and quick unit and integration testing.<br/>
    /// All classes with the at least one ioc dependency should follow <see cref="AllowedTeamViewModel"/> structure in order for unit tests to validate all dependencies are passed in.
    /// </summary>
    [IocType]
    internal class AllowedTeamViewModel
        : AbstractViewModel, IAllowedTeamViewModel
    {
        /// <summary>
        /// Name raises change notifications because it is bound to the view. Id does not, so it is
        /// meant to be set before display.
        /// </summary>
        private string _name;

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
    }
}
