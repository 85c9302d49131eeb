/*
 * P/Invoke declarations for the Advapi32 credential store calls to read, write, enumerate and
 * delete a credential, plus CredFree for the buffers that the read and enumerate calls return.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace Welvidex.Opentree.Desktop.Core
{
    [SuppressUnmanagedCodeSecurity]
    internal static class CredentialManagerSafeNativeMethods
    {

    [DllImport("Advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "CredReadW")]
    public static extern bool CredRead(string target, CredentialType type, int reservedFlag, out IntPtr credentialPtr);

    [DllImport("Advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "CredWriteW")]
    public static extern bool CredWrite([In] ref CREDENTIAL userCredential, [In] UInt32 flags);

    /// <summary>
    /// With CharSet.Unicode and no entry point given, the marshaller resolves the W export of
    /// CredEnumerate.
    /// </summary>
    [DllImport("advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
    public static extern bool CredEnumerate(string filter, int flag, out int count, out IntPtr pCredentials);

    [DllImport("Advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "CredDeleteW")]
    public static extern bool CredDelete(string target, CredentialType type, int flags);

    /// <summary>
    /// Each pointer returned by CredRead or CredEnumerate is released here once its data has been
    /// read out.
    /// </summary>
    [DllImport("Advapi32.dll", SetLastError = true, EntryPoint = "CredFree")]
    public static extern bool CredFree([In] IntPtr cred);

    }
}
