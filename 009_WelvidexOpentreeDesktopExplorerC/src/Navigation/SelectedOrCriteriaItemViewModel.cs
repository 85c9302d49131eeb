/*
 * Models a selected OR entry in a criteria container. The input type wraps the container, and the
 * item keeps the input and reports itself valid.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Rejects a null container before the item is built.
    /// </summary>
    public class SelectedOrCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel  Container { get; }

        public SelectedOrCriteriaItemViewModelInput(ICriteriaContainerViewModel container)
        {
            Container = container ?? throw new ArgumentNullException(nameof(container));
        }
    }
    [Autofac.Extras.Bootstrap.IocTypeAttribute]
    internal class SelectedOrCriteriaItemViewModel : AbstractCriteriaItem<bool>, ISelectedOrCriteriaItemViewModel
    {
        private readonly SelectedOrCriteriaItemViewModelInput _input;

        /// <summary>
        /// input?.Container lets the base constructor run before input is checked on the next line.
        /// </summary>
        public SelectedOrCriteriaItemViewModel(SelectedOrCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Has no value to check, so it always counts as valid.
        /// </summary>
        public override bool HasValidSearchValue()
        {
            return true;
        }
    }


}
