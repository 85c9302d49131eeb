/*
 * Builds a view model for a task augmentor from a required input object, storing it after
 * rejecting null with an ArgumentNullException.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;

    [IocType]
    internal class BasicTaskAugmentorViewModel : AbstractViewModel, IBasicTaskAugmentorViewModel
    {
        private readonly TaskAugmentorViewModelInput _input;

        internal BasicTaskAugmentorViewModel(TaskAugmentorViewModelInput input)
        {
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }
    }
}
