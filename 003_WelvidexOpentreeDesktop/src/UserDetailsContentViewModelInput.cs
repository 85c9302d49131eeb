/*
 * Immutable bundle of everything a user details view needs: the view's id, the user and its id,
 * the known NT domains, the settings menu model, and the connection and token for server calls.
 */
using System;
using System.Collections.Generic;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    public class UserDetailsContentViewModelInput
    {
        public Guid ViewId { get; }
        public long UserId { get; }
        public UserDto User { get; }
        public IEnumerable<NtDomainDto> NtDomains { get; }
        public ISettingsContainerViewModel UserMenuModel { get; }

        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public UserDetailsContentViewModelInput(Guid viewId, long userId, UserDto user, IEnumerable<NtDomainDto> ntDomains,
            ISettingsContainerViewModel userMenuModel, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty Guid is rejected as if it were a missing argument, so callers must supply a
            // real id such as one from Guid.NewGuid(). userId is stored without being checked
            // against User.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException("viewId");
            }

            this.ViewId = viewId;
            this.UserId = userId;

            this.User = user ?? throw new ArgumentNullException("user");
            // An empty domain list is accepted; only null is rejected.
            this.NtDomains = ntDomains ?? throw new ArgumentNullException("ntDomains");
            this.UserMenuModel = userMenuModel ?? throw new ArgumentNullException("userMenuModel");

            this.Connection = connection ?? throw new ArgumentNullException("connection");
            this.CancellationToken = cancellationToken;
        }
    }
}
