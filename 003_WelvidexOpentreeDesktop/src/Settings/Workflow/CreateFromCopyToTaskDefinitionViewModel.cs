/*
 * View model registered under the key DocumentCreateFromCopyToTaskIdentifier that holds the name
 * of a viable task's identity. The constructor sets the name through the Name setter, so a
 * property change notification fires during construction.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.Settings.Workflow
{
    [IocType(Key = "DocumentCreateFromCopyToTaskIdentifier")]
    internal class CreateFromCopyToTaskDefinitionViewModel : AbstractViewModel, ICreateFromCopyToTaskDefinitionViewModel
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

        public CreateFromCopyToTaskDefinitionViewModel(
            TaskDefinitionViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // The identity name is copied unchanged. Null or empty names are kept without a
            // fallback.
            Name = _input.ViableTask.TaskIdentity.Name;
        }
    }
}
