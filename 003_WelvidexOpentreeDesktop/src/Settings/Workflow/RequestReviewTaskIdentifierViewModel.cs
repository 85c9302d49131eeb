/*
 * View model registered under the key DocumentRequestReviewTaskIdentifier that shows a viable
 * task's identity name. It falls back to a fixed label when that name is missing. The name is
 * assigned through the Name setter, so a change notification fires during construction.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.Settings.Workflow
{
    [IocType(Key = "DocumentRequestReviewTaskIdentifier")]
    internal class RequestReviewTaskIdentifierViewModel : AbstractViewModel, IRequestReviewTaskIdentifierViewModel
    {
        private string _name;
        private readonly TaskDefinitionViewModelInput _input;

        /// <inheritdoc />
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public RequestReviewTaskIdentifierViewModel(
            TaskDefinitionViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Null and empty names both take the fixed label. A name made only of spaces is not
            // empty, so it is kept, for example "  " stays "  ".
            if (string.IsNullOrEmpty(_input.ViableTask.TaskIdentity.Name))
            {
                Name = "RequestReview Task";
            }
            else
            {
                Name = _input.ViableTask.TaskIdentity.Name;
            }
        }
    }
}
