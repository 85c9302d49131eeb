/*
 * Payloads for the step that sets a copied folder's basic details. The GET response returns the
 * current details together with the choices to pick from, namely the numbering systems and the
 * folder type groups. The POST request sends back the same editable fields and flags, but without
 * those lists and without FullPrefix or FullReferencePrefix.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class CopyBasicFolderDetailsActionGetResponse
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Prefix { get; set; }

        public string ReferencePrefix { get; set; }

        /// <summary>
        /// This list, like FolderTypeGroups below, starts empty rather than null.
        /// </summary>
        public IList<NumberingDto> NumberingSystems { get; set; } = new List<NumberingDto>();

        public bool InheritKeywords { get; set; }

        public bool InheritIntents { get; set; }

        public bool InheritPrefix { get; set; }

        public bool InheritReferencePrefix { get; set; }

        public long FolderTypeId { get; set; }

        public IList<FolderTypeGroupDto> FolderTypeGroups { get; set; } = new List<FolderTypeGroupDto>();

        public long NumberingSystemId { get; set; }

        /// <summary>
        /// Set separately from Prefix, since nothing in this class derives one from the other.
        /// </summary>
        public string FullPrefix { get; set; }

        public string FullReferencePrefix { get; set; }
    }

    public class CopyBasicFolderDetailsActionPostRequest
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
