/*
 * Models an OR entry in a criteria container; it holds only its container, so it has nothing to
 * check.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType]
    internal class OrCriteriaItemViewModel : AbstractCriteriaItem<Boolean>, IOrCriteriaItemViewModel
    {
        public OrCriteriaItemViewModel(ICriteriaContainerViewModel container) : base(container)
        {
        }

        /// <summary>
        /// Always valid, so this entry never makes the search criteria invalid.
        /// </summary>
        public override Boolean HasValidSearchValue()
        {
            return true;
        }
    }


}
