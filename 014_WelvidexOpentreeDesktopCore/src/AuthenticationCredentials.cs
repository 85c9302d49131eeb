using System;

namespace Welvidex.Opentree.Desktop.Core
{
	/// <summary>
	/// Base representation of user credentials required to authenticate to a cloud
	/// </summary>
	public abstract class AuthenticationCredentials
	{
		/// <summary>
		/// The domain name of the cloud the user should be authenticated with
		/// </summary>
		/// <returns>The name of the domain</returns>
		public abstract string GetDomainName();

		/// <summary>
		/// The username that should be used to attach a Directory mediator to the cabinet
		/// </summary>
		/// <returns>The username of the cabinet, usually a local account without domain attached</returns>
		public abstract string GetCabinetUsername();

		/// <summary>
		/// String representation of the username to be used for the authentication
		/// </summary>
		/// <returns>The username in some format</returns>
		public abstract string GetProvidedUsername();

		/// <summary>
		/// Flags if this authentication method requires a local cabinet attached to the cloud
		/// </summary>
		/// <returns>A boolean indicating whether or not a local cabinet is required</returns>
		public abstract bool RequiresCabinetAuth();
	}

	/// <summary>
	/// Representation of the Windows identity of the environment the application is running under
	/// </summary>
	public class DefaultCredentials : AuthenticationCredentials
	{
		/// <summary>
		/// The domain name of the Azure Active Directory service (as a result of the WinIntegratedAuthenticated authentication method chosen)
		/// </summary>
		/// <returns>The name of the AAD domain</returns>
		public override string GetDomainName()
		{
			return Environment.UserDomainName;
		}

		/// <summary>
		/// The username that should be used to attach a Directory mediator to the cabinet
		/// </summary>
		/// <returns>The Windows local username of the current user</returns>
		public override string GetCabinetUsername()
		{
			// Environment.UserName carries no domain part.
			return Environment.UserName;
		}

		/// <summary>
		/// String representation of the username to be used for the authentication
		/// </summary>
		/// <returns>The username in some format</returns>
		public override string GetProvidedUsername()
		{
			return Environment.UserDomainName;
		}

		/// <summary>
		/// Flags if this authentication method requires a local cabinet attached to the cloud
		/// </summary>
		/// <returns>A boolean indicating whether or not a local cabinet is required</returns>
		public override bool RequiresCabinetAuth()
		{
			// Probably not, already an integrated Windows identifier, cabinets should be synced to the whole tenant
			return false;
		}
	}

	/// <summary>
	/// Representation of provided username/password combination
	/// </summary>
	public class UsernameCredentials : AuthenticationCredentials
	{
		/// <summary>
		/// The username provided
		/// </summary>
		public string Username { get; private set; }

		/// <summary>
		/// The password provided
		/// </summary>
		public string Password { get; private set; }

		/// <summary>
		/// Create a new UsernameCredentials object
		/// </summary>
		/// <param name="username">The provided user name</param>
		/// <param name="password">The provided password</param>
		public UsernameCredentials(string username, string password)
		{
			// Neither value is checked; a null username counts as not being a UPN in the methods
			// below.
			Username = username;
			Password = password;
		}

		/// <summary>
		/// The domain name of the AAD service (can be extracted from the provided username depending on how it's formatted)
		/// </summary>
		/// <returns>The name of the domain</returns>
		public override string GetDomainName()
		{
			// Without a \, @ or / marker, the whole username is taken as the domain. For example,
			// "name@domain" gives "domain" and "DOMAIN\name" gives "DOMAIN".
			if (!UpnUtil.IsAUpn(Username))
			{
				return Username;
			}

			return UpnUtil.GetDomainFromUpn(Username);
		}

		/// <summary>
		/// The username that should be used to attach a Directory mediator to the cabinet
		/// </summary>
		/// <returns>The sanitized username</returns>
		public override string GetCabinetUsername()
		{
			// "name@domain" and "DOMAIN\name" both give "name"; a plain local name is returned
			// unchanged.
			if (!UpnUtil.IsAUpn(Username))
			{
				return Username;
			}

			return UpnUtil.GetUsernameFromUpn(Username);
		}

		/// <summary>
		/// String representation of the username to be used for the authentication
		/// </summary>
		/// <returns>The username in some format</returns>
		public override string GetProvidedUsername()
		{
			return Username;
		}

		/// <summary>
		/// Flags if this authentication method requires a local cabinet attached to the cloud
		/// </summary>
		/// <returns>A boolean indicating whether or not a local cabinet is required</returns>
		public override bool RequiresCabinetAuth()
		{
			// Cabinet auth is required exactly when the username has no \, @ or / marker, which
			// includes null or blank usernames.
			return !UpnUtil.IsAUpn(Username);
		}
	}
}
