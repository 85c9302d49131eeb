using System.Collections.Generic;
using System.Threading.Tasks;
using System.ComponentModel;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;


using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Settings.Workflow;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Lists workflow items so rights can be granted per item to a role.
    /// </summary>
    public interface IManageWorkflowRightsViewModel : IViewModel, INotifyPropertyChanged
    {
        #region properties    

        /// <summary>
        /// determines if the selected items are empty
        /// </summary>
        bool SelectedItemsEmpty { get; set; }

        /// <summary>
        /// The workflow items
        /// </summary>
        IList<IWorkFlowItem> Items { get; }

        /// <summary>
        /// The list of selected items
        /// </summary>
        IList<IWorkFlowItem> SelectedItems { get; }
        #endregion

        #region methods    
        /// <summary>
        /// Loads the selected stages
        /// </summary>
        Task SelectNodes();

        /// <summary>
        /// Load any existing workflow definitions
        /// </summary>
        Task Initialize();

        #endregion

    }
}
