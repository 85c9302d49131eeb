using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Picker listing document versions.
    /// </summary>
    public interface IVersionPickerViewModel : ICriteriaPicker<CriteriaItemValueDto>
    {
        /// <summary>
        /// Versions offered for choice; ShowWaitText can show a wait message in the view.
        /// </summary>
        IList<DocumentVersion> AvailableDocumentVersions { get; }

        /// <summary>
        /// Can the view display the "please wait" text.
        /// </summary>
        bool ShowWaitText { get; set; }
    }
}
