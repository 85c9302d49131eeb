using System;
using System.Threading.Tasks;
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step in an overview action that walks its documents one at a time.
    /// </summary>
    public interface IOverviewActionViewModel : IViewModel, INotifyPropertyChanged
    {
        #region state
        /// <summary>
        /// ActionInformation
        /// </summary>
        ActionInformation ActionInformation { get; }

        /// <summary>
        /// Action Item.
        /// </summary>
        ActionTaskItem ActionTaskItem { get; }
        #endregion

        #region behaviour
        /// <summary>
        /// Initialise Component
        /// </summary>
        Task Initialise();

        /// <summary>
        /// Navigate to the next document or (dialog completion) as appropriate
        /// </summary>
        Task OnNext();
        #endregion
    }
}
