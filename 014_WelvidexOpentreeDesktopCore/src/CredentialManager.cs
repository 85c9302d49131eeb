using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Keeps the signed-in user's tokens in Windows Credential Manager, one generic credential per
    /// kind: the target is the application name, with ".Refresh" added for the refresh token. The
    /// secret is stored as UTF-8 in the credential blob.
    /// </summary>
    public static class CredentialManager
    {
        private const string ApplicationName = "Welvidex.Opentree";
        private const int ErrorNotFound = 1168;

        /// <summary>
        /// The stored credential of that kind, or null when none is stored.
        /// </summary>
        public static Credential ReadCredential(string applicationName, CredentialType credentialType)
        {
            if (!CredentialManagerSafeNativeMethods.CredRead(Target(applicationName, credentialType), CredentialType.Generic, 0, out var credentialPtr))
            {
                return null;
            }

            using (var handle = new CriticalCredentialHandle(credentialPtr))
            {
                var credential = handle.GetCredential();
                var password = credential.CredentialBlobSize == 0
                    ? null
                    : Marshal.PtrToStringUTF8(credential.CredentialBlob, (int)credential.CredentialBlobSize);

                return new Credential(credentialType, credential.Persist, applicationName, credential.UserName, password);
            }
        }

        /// <summary>
        /// Stores the secret for the user, replacing what was stored for that kind.
        /// </summary>
        public static void WriteCredential(string userName, string secret, CredentialPersistence persistence, CredentialType credentialType)
        {
            var blob = Encoding.UTF8.GetBytes(secret ?? string.Empty);
            var blobPtr = Marshal.AllocHGlobal(Math.Max(blob.Length, 1));
            try
            {
                Marshal.Copy(blob, 0, blobPtr, blob.Length);
                var credential = new CREDENTIAL
                {
                    Type = CredentialType.Generic,
                    TargetName = Target(ApplicationName, credentialType),
                    CredentialBlobSize = (uint)blob.Length,
                    CredentialBlob = blobPtr,
                    Persist = persistence,
                    UserName = userName
                };

                if (!CredentialManagerSafeNativeMethods.CredWrite(ref credential, 0))
                {
                    throw new InvalidOperationException($"CredWrite failed with error {Marshal.GetLastWin32Error()}");
                }
            }
            finally
            {
                Marshal.FreeHGlobal(blobPtr);
            }
        }

        /// <summary>
        /// Deletes the stored credential of that kind; nothing stored is not an error.
        /// </summary>
        public static void ClearCredentials(string applicationName, CredentialType credentialType)
        {
            if (!CredentialManagerSafeNativeMethods.CredDelete(Target(applicationName, credentialType), CredentialType.Generic, 0)
                && Marshal.GetLastWin32Error() != ErrorNotFound)
            {
                throw new InvalidOperationException($"CredDelete failed with error {Marshal.GetLastWin32Error()}");
            }
        }

        private static string Target(string applicationName, CredentialType credentialType) =>
            credentialType == CredentialType.Refresh ? applicationName + ".Refresh" : applicationName;
    }
}
