/*
 * Wraps a RightDto list, such as ConvertToDto builds; null until set.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Identity
{
    public class GetClaimsResponse
    {
        public List<RightDto> Claims { get; set; }
    }
}
