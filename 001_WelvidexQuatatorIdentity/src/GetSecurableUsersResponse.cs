/*
 * Holds a list of SecurableUserDto. The second constructor builds one per ProfileInfo, in input
 * order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welvidex.Opentree.Identity
{
    public class GetSecurableUsersResponse
    {
        public List<SecurableUserDto> Users { get; set; }

        /// <summary>
        /// Leaves Users null until a caller assigns a list.
        /// </summary>
        public GetSecurableUsersResponse()
        {
        }

        public GetSecurableUsersResponse(IEnumerable<ProfileInfo> users)
        {
            Users = users.Select(u => new SecurableUserDto(u)).ToList();
        }
    }
}
