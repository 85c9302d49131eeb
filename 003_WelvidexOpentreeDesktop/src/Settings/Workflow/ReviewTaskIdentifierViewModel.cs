/*
 * View model registered under the key DocumentReviewTaskIdentifier that shows a viable task's
 * identity name. It falls back to a fixed label when that name is missing. The setter raises a
 * change notification during construction.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.Settings.Workflow
{
    [IocType(Key = "DocumentReviewTaskIdentifier")]
    internal class ReviewTaskIdentifierViewModel : AbstractViewModel, IReviewTaskIdentifierViewModel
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

        public ReviewTaskIdentifierViewModel(
            TaskDefinitionViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Null and empty names both take the fixed label. A whitespace-only name counts as
            // present and is kept unchanged.
            if (string.IsNullOrEmpty(_input.ViableTask.TaskIdentity.Name))
            {
                Name = "Review Task";
            }
            else
            {
                Name = _input.ViableTask.TaskIdentity.Name;
            }
        }
    }
}
