/*
 * Action view model for choosing document approvers. The list holds the concrete ApproverViewModel
 * type, not an interface.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface ISelectDocumentApproverActionViewModel : IActionViewModel, IViewModel, INotifyPropertyChanged
    {
        IList<ApproverViewModel> Approvers { get; }
    }
}
