/*
 * Wizard page contract for authentication. It exposes the chosen user, automatic and manual login,
 * cancelling automatic login with a manual flag, and CompleteLogin, which takes a user and a
 * cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    public interface IAuthenticationPageViewModel : IAbstractWizardPageViewModel
    {
        IClusterIdentityElement ChosenUser { get; }

        Task CancelAutomaticLogin(bool manualAuthentication);

        Task AutomaticLogin();

        Task ManualLogin(AuthenticationCredentials credentials, bool saveCredentials = false, bool useSavedCredentials = false);
        void CompleteLogin(IClusterIdentityElement user, CancellationToken cancellationToken);
    }
}
