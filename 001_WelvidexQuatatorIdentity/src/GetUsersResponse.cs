/*
 * Maps long user ids to UserDto; null until assigned.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Identity
{
    public class GetUsersResponse
    {
        public Dictionary<long, UserDto> Users { get; set; }
    }
}
