/*
 * Returns computed full prefixes with the numbering systems and folder type groups a client can
 * pick from for a folder.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class BasicFolderDetailsActionGetResponse
    {
        public string FullPrefix { get; set; }

        public string FullReferencePrefix { get; set; }

        /// <summary>
        /// Both option lists start empty rather than null.
        /// </summary>
        public IList<NumberingDto> NumberingSystems { get; set; } = new List<NumberingDto>();

        public IList<FolderTypeGroupDto> FolderTypeGroups { get; set; } = new List<FolderTypeGroupDto>();
    }
}
