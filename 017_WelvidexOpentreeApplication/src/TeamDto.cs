/*
 * Identifies a team by its Guid and display name.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class TeamDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
