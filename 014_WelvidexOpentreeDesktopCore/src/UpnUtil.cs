using System;
using System.Linq;

namespace Welvidex.Opentree.Desktop.Core
{
	/// <summary>
	/// Provides utility functions for working with a UPN value
	/// </summary>
	static class UpnUtil
	{
		/// <summary>
		/// Tests whether the username provided fits the UPN formatting convention
		/// </summary>
		/// <param name="username">The provided username to test</param>
		/// <returns>A boolean indicating whether or not the provided username fits the UPN formatting requirements</returns>
		public static bool IsAUpn(string username)
		{
			// Any one of \, @ or / is enough, so "a/b" counts as a UPN. Null or blank input does
			// not.
			return !string.IsNullOrWhiteSpace(username)
			       && (username.Contains(@"\") || username.Contains(@"@") || username.Contains(@"/"));
		}

		/// <summary>
		/// Converts the provided username into it's corresponding UPN format
		/// </summary>
		/// <param name="username">The username to convert</param>
		/// <returns>The equivalent UPN string value for the provided username</returns>
		public static string TransformToUpn(string username)
		{
			if (string.IsNullOrWhiteSpace(username))
			{
				return string.Empty;
			}

			if (username.Contains(@"@"))
			{
				return username;
			}

			if (username.Contains(@"\") || username.Contains(@"/"))
			{
				// "DOMAIN\name" becomes "name@DOMAIN", and any parts after the second are dropped.
				// "DOMAIN\" leaves only one entry, so indexing [1] throws.
				var splitDomainUsername = username.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);
				return $"{splitDomainUsername[1]}@{splitDomainUsername[0]}";
			}

			return username;
		}

		/// <summary>
		/// Retrieves the user name part of a given UPN string value
		/// </summary>
		/// <param name="username">The username to extract the domain-less user name from</param>
		/// <returns>The simple user name of the provided username string</returns>
		public static string GetUsernameFromUpn(string username)
		{
			if (string.IsNullOrWhiteSpace(username))
			{
				return string.Empty;
			}

			// "@" is checked first, so "DOMAIN\name@host" gives "DOMAIN\name". A separator with
			// text on one side only, as in "name@", leaves one part and the input is returned
			// unchanged.
			var splitUsername = username.Split(new[] { "@" }, StringSplitOptions.RemoveEmptyEntries);
			if (splitUsername.Count() > 1)
			{
				return splitUsername.First();
			}

			var splitDomainUsername = username.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);
			if (splitDomainUsername.Count() > 1)
			{
				return splitDomainUsername.Last();
			}

			return username;
		}

		/// <summary>
		/// Retrieves the domain part of a given UPN string value
		/// </summary>
		/// <param name="username">The username to extract the domain from</param>
		/// <returns>The domain name of the provided username string</returns>
		public static string GetDomainFromUpn(string username)
		{
			if (string.IsNullOrWhiteSpace(username))
			{
				return string.Empty;
			}

			var splitUsername = username.Split(new[] { "@" }, StringSplitOptions.RemoveEmptyEntries);
			if (splitUsername.Count() > 1)
			{
				// For "a@b@c" this gives "c", while GetUsernameFromUpn gives "a".
				return splitUsername.Last();
			}

			var splitDomainUsername = username.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);
			if (splitDomainUsername.Count() > 1)
			{
				return splitDomainUsername.First();
			}

			return username;
		}
	}
}
