/*
 * Returns a folder's current editable details with computed full prefixes and the numbering
 * systems and folder type groups needed to edit it. Its first ten properties match
 * EditFolderActionPostRequest, so the same values can be posted back after a change.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class EditFolderActionGetResponse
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

        public string FullPrefix { get; set; }

        public string FullReferencePrefix { get; set; }

        /// <summary>
        /// Both option lists start empty rather than null.
        /// </summary>
        public IList<NumberingDto> NumberingSystems { get; set; } = new List<NumberingDto>();

        public IList<FolderTypeGroupDto> FolderTypeGroups { get; set; } = new List<FolderTypeGroupDto>();
    }
}
