/*
 * Search request made of an instance id and a list of criteria.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class FindDocumentsRequest
    {
        public int InstanceId { get; set; }

        public List<CriteriaDto> Criteria { get; set; }
    }
}
