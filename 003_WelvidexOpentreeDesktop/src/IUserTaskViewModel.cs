/*
 * Declares the view models for a user task. The header carries a title, creator, creation time and
 * a replaceable subtitle. A failure view lists task failures. The task view model ties these
 * together with an id, expandable content, cancel and next commands, and an asynchronous
 * Initialise.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IUserTaskFailedViewModel : IViewModel
    {
        List<ITaskFailure> Failures { get; }
    }

    public interface IUserTaskHeaderViewModel : IViewModel
    {
        string Title { get; }
        IViewModel Subtitle { get; set; }
        IViewModel Creator { get; }
        DateTime CreatedOn { get; }
    }

    public interface IUserTaskViewModel : IViewModel
    {
        Guid UserTaskId { get; }
        IUserTaskHeaderViewModel Header { get; }
        bool IsExpanded { get; set; }
        IViewModel Content { get; set; }
        ICommand Cancel { get; }
        ICommand Next { get; }
        Task Initialise();
    }
}
