/*
 * Carries the edited folder details a client submits; its fields mirror the editable part of
 * EditFolderActionGetResponse, without full prefixes or option lists.
 */
namespace Welvidex.Opentree.Application
{
    public class EditFolderActionPostRequest
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Prefix { get; set; }

        public string ReferencePrefix { get; set; }

        public bool InheritKeywords { get; set; }

        public bool InheritIntents { get; set; }

        public bool InheritPrefix { get; set; }

        public bool InheritReferencePrefix { get; set; }

        public long FolderTypeId { get; set; }

        public long NumberingSystemId { get; set; }
    }
}
