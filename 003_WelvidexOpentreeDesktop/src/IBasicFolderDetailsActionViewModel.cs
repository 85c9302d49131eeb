/*
 * Action view model contract for a folder's basic details. It has an editable name, description,
 * prefix and reference prefix, and read-only parent prefix and parent reference prefix. It adds
 * four settable inherit flags, for keywords, intents, prefix and reference prefix, and observable
 * collections of numbering systems and folder types.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IBasicFolderDetailsActionViewModel : IActionViewModel
    {
        string Name { get; set; }

        string Description { get; set; }

        string Prefix { get; set; }

        string ReferencePrefix { get; set; }

        string ParentPrefix { get; }

        string ParentReferencePrefix { get; }

        bool InheritKeywords { get; set; }

        bool InheritIntents { get; set; }

        bool InheritPrefix { get; set; }

        bool InheritReferencePrefix { get; set; }

        ObservableCollection<BasicFolderDetailsNumberingSystemViewModel> NumberingSystems { get; }

        ObservableCollection<BasicFolderDetailsFolderTypeViewModel> FolderTypes { get; }
    }
}
