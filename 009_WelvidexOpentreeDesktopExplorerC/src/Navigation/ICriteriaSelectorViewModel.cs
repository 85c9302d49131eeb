/*
 * Switches folder navigation between plain browsing and search-criteria mode, and defines the
 * checkbox-style selector for an available criterion.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public enum FolderNavigationMode
    {
        FolderNavigation,
        SearchCriteriaMode,
    }

    public interface ICriteriaSelectorViewModel : IViewModel
    {
        bool IsChecked { get; set; }

        ICommand IsCheckedCommand { get; }

        /// <summary>
        /// Receives whether the criterion is new, the target checked state and the CriteriaDto it
        /// is applied to.
        /// </summary>
        void ToggleSearchCriteria(bool isNew, bool state, CriteriaDto criteriaDto);
    }


    [IocAggregateService]
    interface ICriteriaSelectorViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
