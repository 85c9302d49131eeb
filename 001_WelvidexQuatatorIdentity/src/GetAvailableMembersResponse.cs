/*
 * Builds a member list by joining role members with profile data keyed by user id, copying each
 * member's id and taking the email and name from the matching profile.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Identity
{
    public class GetAvailableMembersResponse
    {
        public List<RoleMemberDto> Members { get; set; } = new List<RoleMemberDto>();

        public static GetAvailableMembersResponse Create(List<RoleMemberDto> members, 
                                                         Dictionary<long, ProfileInfo> users)
        {
            GetAvailableMembersResponse response = new GetAvailableMembersResponse();
            foreach (var member in members)
            {
                // The indexer throws KeyNotFoundException when a member's UserId has no entry in
                // users.
                var user = users[member.UserId];
                // Trim removes the joining space when a name part is empty, so an empty FirstName
                // with LastName "Lee" gives "Lee". Deleted stays false.
                response.Members.Add(new RoleMemberDto() {
                    UserId = member.UserId,
                    EmailAddress = user.Email,
                    DisplayName = (user.FirstName + " " + user.LastName).Trim(' ')
                });
            }
            return response;
        }
    }
}
