/*
 * View model registered under the key DocumentUpdateStageTaskIdentifier that holds the name of a
 * viable task's identity. The constructor sets the name through the Name setter, so a property
 * change notification is raised as soon as the object is built.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.Settings.Workflow
{
    [IocType(Key = "DocumentUpdateStageTaskIdentifier")]
    internal class UpdateStageTaskDefinitionViewModel : AbstractViewModel, IUpdateStageTaskDefinitionViewModel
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

        public UpdateStageTaskDefinitionViewModel(
            TaskDefinitionViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // The identity name is copied unchanged. A null or empty name is kept without any
            // fallback label.
            Name = _input.ViableTask.TaskIdentity.Name;
        }
    }
}
