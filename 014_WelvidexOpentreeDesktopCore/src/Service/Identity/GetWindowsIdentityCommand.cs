/*
 * Logs a Windows account on through the Win32 LogonUserW call and wraps the resulting token in a
 * WindowsIdentity. The input class requires username, password and domain to be non-blank. The
 * command has no other dependencies and does its work synchronously, returning an already
 * completed task. The caller owns the returned identity and must dispose it.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Web;
using Autofac.Extras.Bootstrap;
using Microsoft.Win32.SafeHandles;
using Welvidex.Opentree.WebApi;
using IdentityModel.Client;
using Newtonsoft.Json;
using Polly;
using Serilog;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    internal class GetWindowsIdentityCommandInput
    {
        public string Username { get; }
        public string Password { get; }
        public string Domain { get; }

        public GetWindowsIdentityCommandInput(string username, string password, string domain)
        {
            // All three parts are required; a blank value fails here instead of reaching Windows.
            if (string.IsNullOrWhiteSpace(username)) throw new ArgumentNullException(nameof(username));
            if (string.IsNullOrWhiteSpace(password)) throw new ArgumentNullException(nameof(password));
            if (string.IsNullOrWhiteSpace(domain)) throw new ArgumentNullException(nameof(domain));

            Username = username;
            Password = password;
            Domain = domain;
        }
    }

    [IocType]
    internal class GetWindowsIdentityCommand : IGetWindowsIdentityCommand
    {
        private readonly GetWindowsIdentityCommandInput _input;

        public GetWindowsIdentityCommand(
            GetWindowsIdentityCommandInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Logs the user on for outgoing connections only, so the local machine need not trust the
        /// domain; null when Windows refuses the logon.
        /// </summary>
        public Task<WindowsIdentity> Execute()
        {
            // The Win32 error code is read right after the failed call, which SetLastError = true
            // on the import makes meaningful.
            if (!LogonUser(_input.Username, _input.Domain, _input.Password, LogonNewCredentials, ProviderWinNt50, out var token))
            {
                Log.Warning($"{this}: Logon of '{_input.Domain}\\{_input.Username}' failed ({Marshal.GetLastWin32Error()})");
                return Task.FromResult<WindowsIdentity>(null);
            }

            // The token handle is closed when this block ends; the WindowsIdentity constructor
            // duplicates it, so the returned identity keeps its own handle.
            using (token)
            {
                return Task.FromResult(new WindowsIdentity(token.DangerousGetHandle()));
            }
        }

        /// <summary>
        /// Logon type and provider passed to LogonUserW, matching LOGON32_LOGON_NEW_CREDENTIALS and
        /// LOGON32_PROVIDER_WINNT50; that logon type is accepted only with this provider.
        /// </summary>
        private const int LogonNewCredentials = 9;
        private const int ProviderWinNt50 = 3;

        /// <summary>
        /// The Unicode entry point is bound explicitly, and the token comes back as
        /// SafeAccessTokenHandle so it is released even if it is never wrapped.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "LogonUserW")]
        private static extern bool LogonUser(string username, string domain, string password, int logonType, int logonProvider, out SafeAccessTokenHandle token);
    }
}
