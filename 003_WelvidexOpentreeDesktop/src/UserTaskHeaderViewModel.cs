/*
 * Builds the header for a user task: a title, a replaceable subtitle, the creation time, and the
 * creator shown either as the current user or as another user.
 */
using System;
using Welvidex.Opentree;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop
{
    public class UserTaskHeaderViewModel : AbstractViewModel, IUserTaskHeaderViewModel
    {
        private IViewModel _subtitle;

        public string Title { get; }

        public IViewModel Subtitle
        {
            get => _subtitle;
            set
            {
                _subtitle = value;
                OnPropertyChanged(nameof(Subtitle));
            }
        }

        public IViewModel Creator { get; }

        public DateTime CreatedOn { get; }

        internal UserTaskHeaderViewModel(string title, IViewModel subtitle, UserClientIdentityDto creator, DateTime createdOn, IClusterIdentityElement clusterIdentityElement)
        {
            if (creator == null) throw new ArgumentNullException(nameof(creator));
            if (clusterIdentityElement == null) throw new ArgumentNullException(nameof(clusterIdentityElement));

            Title = title;
            Subtitle = subtitle;
            // The creator counts as current when its UserId equals the user id of the cluster
            // identity. That identity is cast to IUserToken, so a cluster identity that does not
            // implement it throws InvalidCastException here.
            Creator = !creator.UserId.Equals(((IUserToken) clusterIdentityElement).Identity.UserId)
                ? new RelativeUserOtherViewModel(creator.UserId, creator.UserDisplayName)
                : (IViewModel) new RelativeUserCurrentViewModel(creator.UserId, creator.UserDisplayName);
            CreatedOn = createdOn;
        }
    }
}
