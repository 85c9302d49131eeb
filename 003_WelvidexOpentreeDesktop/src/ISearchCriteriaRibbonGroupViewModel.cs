/*
 * Search criteria ribbon group. Property criteria come as a flat list of available criteria view
 * models, while keyword criteria come as a list of groups.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ISearchCriteriaRibbonGroupViewModel : IRibbonGroupViewModel, IViewModel, INotifyPropertyChanged
    {
        IList<IAvailableCriteriaViewModel> PropertyCriteriaItems { get; }

        IList<IAvailableCriteriaGroupViewModel> KeywordCriteriaItems { get; }

        /// <summary>
        /// IsPropertiesOpen and IsKeywordsOpen are settable flags for the two criteria lists; each
        /// list also has its own Show…CriteriaListCommand, and NewCriteriaCommand is separate.
        /// </summary>
        bool IsPropertiesOpen { get; set; }

        bool IsKeywordsOpen { get; set; }

        ICommand NewCriteriaCommand { get; }

        ICommand ShowPropertiesCriteriaListCommand { get; }

        ICommand ShowKeywordsCriteriaListCommand { get; }
    }
}
