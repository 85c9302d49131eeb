using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Welvidex.Opentree.Desktop.Core
{
	/// <summary>
	/// Defines the properties used for a credential.
	/// </summary>
	public class Credential
	{
		/// <summary>
		/// Gets the credential type.
		/// </summary>
		public CredentialType CredentialType { get; }

		/// <summary>
		/// Gets the credential persistence option.
		/// </summary>
		public CredentialPersistence Persistence { get; }

		/// <summary>
		/// Gets the application name.
		/// </summary>
		public string ApplicationName { get; }

		/// <summary>
		/// Gets the user name.
		/// </summary>
		public string UserName { get; }

		/// <summary>
		/// Gets the password.
		/// </summary>
		public string Password { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="Credential"/> type.
		/// </summary>
		/// <param name="credentialType">The credential type.</param>
		/// <param name="persistence">The credential persistence option.</param>
		/// <param name="applicationName">The application name.</param>
		/// <param name="userName">The user name.</param>
		/// <param name="password">The password.</param>
		public Credential(CredentialType credentialType, CredentialPersistence persistence, string applicationName, string userName, string password)
		{
			Persistence = persistence;
			CredentialType = credentialType;
			ApplicationName = applicationName;
			UserName = userName;
			Password = password;
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			// Keep Password out of this text, since string forms of objects often end up in logs.
			return $"CredentialType: {CredentialType}, ApplicationName: {ApplicationName}, UserName: {UserName}";
		}
	}

	/// <summary>
	/// This implementation defines a credential model element.
	/// </summary>
	public class CredentialElement : ICredentialElement
	{
		/// <summary>
		/// Gets the credential persistence option.
		/// </summary>
		public CredentialPersistence Persistence { get; set; }
	}

	/// <summary>
	/// Defines a credential handle.
	/// </summary>
	internal sealed class CriticalCredentialHandle : CriticalHandleZeroOrMinusOneIsInvalid
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CriticalCredentialHandle"/> class.
		/// </summary>
		/// <param name="preexistingHandle">Object representing the handle obtained.</param>
		public CriticalCredentialHandle(nint preexistingHandle)
		{
			// This object takes ownership of the handle, which is freed through CredFree when it
			// is released.
			SetHandle(preexistingHandle);
		}

		/// <summary>
		/// Returns an instance of the credential.
		/// </summary>
		/// <returns>Managed object containing the credential information.</returns>
		public CREDENTIAL GetCredential()
		{
			if (IsInvalid)
			{
				throw new InvalidOperationException("Invalid CriticalHandle!");
			}
			// Reads the native memory behind the handle, so it must be called before the handle is
			// released.
			return (CREDENTIAL)Marshal.PtrToStructure(handle, typeof(CREDENTIAL));
		}

		/// <summary>
		/// Performs the release of the handle.
		/// </summary>
		/// <returns></returns>
		protected override bool ReleaseHandle()
		{
			// Zero or minus one counts as invalid, and nothing is freed for those values.
			if (IsInvalid)
			{
				return false;
			}

			CredentialManagerSafeNativeMethods.CredFree(handle);
			// Marking the handle invalid keeps CredFree from running a second time on it.
			SetHandleAsInvalid();
			return true;
		}
	}
}
