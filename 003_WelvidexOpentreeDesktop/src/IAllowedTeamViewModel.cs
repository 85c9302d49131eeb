/*
 * Observable view model contract exposing a team's Guid id and name, both read-only.
 */
using System;
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IAllowedTeamViewModel : IViewModel, INotifyPropertyChanged
    {
        Guid Id { get; }

        string Name { get; }
    }
}
