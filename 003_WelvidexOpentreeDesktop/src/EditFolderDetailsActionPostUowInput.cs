/*
 * Immutable argument bundle for posting edited folder details: it carries the action, the task
 * item, the edited field values, four inheritance flags, the cluster connection and a cancellation
 * token, all fixed at construction.
 */
using System;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class EditFolderDetailsActionPostUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public string Name { get; }

        public string Description { get; }

        public string Prefix { get; }

        public string ReferencePrefix { get; }

        public long FolderTypeId { get; }

        public long NumberingSystemId { get; }

        public bool InheritKeywords { get; }

        public bool InheritIntents { get; }

        public bool InheritPrefix { get; }

        public bool InheritReferencePrefix { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public EditFolderDetailsActionPostUowInput(ActionInformation actionInformation, ActionTaskItem item, string name, string description, string prefix, string referencePrefix, long folderTypeId, long numberingSystemId, bool inheritKeywords, bool inheritIntents, bool inheritPrefix, bool inheritReferencePrefix, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            // Name, description and both prefix strings are stored as given, so null or empty
            // values pass through; only the action, item and connection are null-checked.
            Name = name;
            Description = description;
            Prefix = prefix;
            // Folder type and numbering system ids are plain longs with no range check, so zero or
            // negative values are kept unchanged.
            FolderTypeId = folderTypeId;
            NumberingSystemId = numberingSystemId;
            ReferencePrefix = referencePrefix;
            // Each inherit flag is stored on its own; nothing here ties a flag to whether its
            // matching value is set.
            InheritKeywords = inheritKeywords;
            InheritIntents = inheritIntents;
            InheritPrefix = inheritPrefix;
            InheritReferencePrefix = inheritReferencePrefix;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
