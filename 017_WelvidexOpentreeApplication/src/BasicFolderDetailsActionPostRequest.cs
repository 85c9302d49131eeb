/*
 * Holds the basic folder details a client submits: name, description, own prefixes, four
 * inheritance switches, and the chosen folder type and numbering system ids, each inheritance flag
 * travelling beside the value it governs.
 */
namespace Welvidex.Opentree.Application
{
    public class BasicFolderDetailsActionPostRequest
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
