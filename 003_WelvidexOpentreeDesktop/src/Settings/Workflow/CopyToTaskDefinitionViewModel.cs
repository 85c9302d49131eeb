/*
 * View model registered under the key DocumentCopyToTaskIdentifier that holds the name of a viable
 * task's identity. The constructor assigns through the Name setter, so a property change
 * notification fires as soon as the object is built.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.Settings.Workflow
{
    [IocType(Key = "DocumentCopyToTaskIdentifier")]
    internal class CopyToTaskDefinitionViewModel : AbstractViewModel, ICopyToTaskDefinitionViewModel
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

        public CopyToTaskDefinitionViewModel(
            TaskDefinitionViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // The identity name is copied as is. A null or empty name gets no fallback label here.
            Name = _input.ViableTask.TaskIdentity.Name;
        }
    }
}
