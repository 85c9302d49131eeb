using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
	using Serilog;

	/// <summary>
	/// An intermediary command that performs the specific final actions required for the application version of the token refresh.
	/// </summary>
	/// <remarks>
	/// This class was created (against design) to allow us to specify specific actions after the refresh token has been obtained.
	/// This should mean future extensions of the <see cref="RefreshTokenCommand"/> class should be minimised.
	/// </remarks>
	[IocType]
	internal class CustomRefreshTokenCommand : IRefreshTokenCommand
	{
		readonly ICustomRefreshTokenCommandAggregateService _ioc;
		readonly RefreshTokenCommandInput _input;

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomRefreshTokenCommand"/> class. 
		/// </summary>
		/// <param name="ioc">The ioc service container instance.</param>
		/// <param name="input">The input parameter container instance.</param>
		public CustomRefreshTokenCommand(ICustomRefreshTokenCommandAggregateService ioc, RefreshTokenCommandInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}

		/// <inheritdoc />
		public async Task<(string AccessToken, string RefreshToken)> Execute()
		{
			// The linked source cancels when either the application-wide token or the caller's
			// token fires. It is disposed once Execute finishes.
			using (var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(
				_ioc.ApplicationInfo.CoreCancellationToken, _input.CancellationToken))
			{
				// The inner command receives the same input values, except that the token is
				// replaced by the linked one.
				var command = _ioc.CoreRefreshToken(new RefreshTokenCommandInput(
					_input.UserToken, _input.AllowUntrustedSSL, _input.ClientId,
					_input.Secret, linkedTokenSource.Token));

				var refreshToken = await command.Execute();
				// The credential store is only touched for a user token with a non-blank username
				// that is also an identity element.
				if (!string.IsNullOrWhiteSpace(_input.UserToken.Identity.Username)
					&& _input.UserToken is IClusterIdentityElement identity)
				{
					Log.Debug($"{this}: Updating credential manager");
					var credential = identity.TryGetElement<ICredentialElement>();

					// Only LocalMachine persistence is written back; any other value leaves the
					// stored credential untouched.
					if (credential != null && credential.Persistence == CredentialPersistence.LocalMachine)
					{
						// If the refresh returned no access token, the existing user token is
						// stored instead.
						CredentialManager.WriteCredential(_input.UserToken.Identity.Username,
							refreshToken.AccessToken ?? _input.UserToken.Token,
							credential?.Persistence ?? CredentialPersistence.Session,
							CredentialType.Generic);
					}
				}

				return refreshToken;
			}
		}
	}
}
