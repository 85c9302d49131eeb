/*
 * A named group of folder types, whose FolderTypes list starts empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class FolderTypeGroupDto
    {
        public long Id { get; set; }
        public string Name { get; set; }

        public IList<FolderTypeDto> FolderTypes { get; set; } = new List<FolderTypeDto>();
    }
}
