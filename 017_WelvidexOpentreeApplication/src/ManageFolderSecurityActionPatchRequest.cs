/*
 * Asks for one operation on one team, named by Guid, in a folder's security.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class ManageFolderSecurityActionPatchRequest
    {
        public Guid TeamId { get; set; }        

        public ManageFolderSecurityActionOperation Operation { get; set; }
    }
}
