using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Web;
using Autofac.Extras.Bootstrap;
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
    }
}
