/*
 * Declares the user-list kinds and a picker that lists available users as empty-text display-value
 * view models.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Values are implicit, Availability 0, Created 1 and LastEdited 2, so an unset field of this
    /// type reads as Availability.
    /// </summary>
    public enum UserListType
    {
        Availability,
        Created,
        LastEdited
    }

    public interface IUserPickerViewModel : ICriteriaPicker<CriteriaItemValueDto>
    {
        IList<IEmptyTextCriteriaItemDisplayValueViewModel> AvailableUsers { get; }

    }
}
