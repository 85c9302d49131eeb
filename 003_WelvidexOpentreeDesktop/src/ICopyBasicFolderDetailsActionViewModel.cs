/*
 * Action view model contract for editing basic folder details. It exposes a name, a description,
 * prefixes, four inherit flags, and observable lists of numbering systems and folder types.
 */
using System.Collections.ObjectModel;

namespace Welvidex.Opentree.Desktop
{
   public interface ICopyBasicFolderDetailsActionViewModel : IActionViewModel
   {
      string Name { get; set; }

      string Description { get; set; }

      string Prefix { get; set; }

      string ReferencePrefix { get; set; }

      /// <summary>
      /// The parent prefixes are read-only here, unlike the editable Prefix and ReferencePrefix.
      /// </summary>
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
