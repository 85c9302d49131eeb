/*
 * Carries a required ViableTaskDto to a task-definition view model, rejecting null at construction
 * so the property is never null.
 */
using Autofac;
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.Settings.Workflow
{
    public class TaskDefinitionViewModelInput
    {
        public Application.ViableTaskDto ViableTask { get; }

        public TaskDefinitionViewModelInput(Application.ViableTaskDto viableTask)
        {
            ViableTask = viableTask ?? throw new ArgumentNullException(nameof(viableTask));
        }
    }
}
