/*
 * A team view model keyed by a Guid, with a read-only name and IsBlocked as its only settable
 * member.
 */
using System;
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    public interface IInheritedTeamViewModel : IViewModel, INotifyPropertyChanged
    {
        Guid Id { get; }
        string Name { get; }
        bool IsBlocked { get; set; }
    }
}
