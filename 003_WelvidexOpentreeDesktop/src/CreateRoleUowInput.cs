/*
 * Holds the arguments for creating a named role in a team: the team, the role name, the cluster
 * connection and a cancellation token, all fixed at construction.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Communication.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;
using System;

namespace Welvidex.Opentree.Desktop
{
    public class CreateRoleUowInput
    {
        public Identity.TeamDto Team { get; }
        public string Name { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public CreateRoleUowInput(Identity.TeamDto team, string name, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // A name that is null, empty or only whitespace throws ArgumentNullException before
            // the other arguments are checked; an accepted name is stored untrimmed.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            Team = team ?? throw new ArgumentNullException(nameof(team));
            Name = name;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
