/*
 * Holds the id and failure list of a failed user task for display. The view model reads through to
 * its input object, so setting Failures replaces the list on that shared input and raises a change
 * notification.
 */
using System;
using System.Collections.Generic;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class UserTaskFailedInput
    {
        public Guid UserTaskId { get; set; }

        public List<ITaskFailure> Failures { get; set; }

        public UserTaskFailedInput(Guid userTaskId, List<ITaskFailure> failures)
        {
            // An empty id is rejected, reported as ArgumentNullException; a null failure list is
            // rejected too, though an empty one is accepted.
            if (userTaskId == Guid.Empty) throw new ArgumentNullException(nameof(userTaskId));

            UserTaskId = userTaskId;
            Failures = failures ?? throw new ArgumentNullException(nameof(failures));
        }
    }

    [IocType]
    public class UserTaskFailedViewModel : AbstractViewModel, IUserTaskFailedViewModel
    {
        private UserTaskFailedInput _input;

        public Guid UserTaskId => _input.UserTaskId;


        public List<ITaskFailure> Failures
        {
            get => _input.Failures;
            set
            {
                _input.Failures = value;
                OnPropertyChanged(nameof(Failures));
            }
        }

        internal UserTaskFailedViewModel(UserTaskFailedInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
    }
}
