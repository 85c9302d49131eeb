using System;
using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Security.Claims;
using System.Text;
using Autofac;
using Program.Tests.WebApi;
using Welvidex.Opentree.Desktop;

namespace Program.Tests.DesktopCore
{
    /// <summary>
    /// The Opentree and identity services on 127.0.0.1, answering as the program reaches them: the
    /// cluster directory names every service under the listener's own address; the identity service
    /// issues tokens for anna with the password "right" (refresh token r1) and for the refresh token
    /// r1 (refresh token r2), and refuses anything else; every other call is recorded and answered.
    /// </summary>
    public sealed class OpentreeServices : IDisposable
    {
        private const string DirectoryPath = "/Cluster/Public/Directory/Service/";

        public static readonly string PasswordToken = Jwt("5"), RefreshedToken = Jwt("6");

        private readonly LoopbackServer _server;

        public OpentreeServices()
        {
            _server = new LoopbackServer(Answer);
        }

        public Uri Address => new Uri(_server.BaseAddress);

        public ConcurrentQueue<(string Method, string Path, string Body, string Authorization)> Calls { get; } =
            new ConcurrentQueue<(string, string, string, string)>();

        /// <summary>
        /// The program's container over the net10.0 parts and this assembly's aggregates, with the
        /// application data of this run in a folder of its own.
        /// </summary>
        public static IContainer Container() =>
            InitialiseIocContainer.Initialise("Welvidex.Opentree.Core", "Welvidex.Opentree.Models", "Welvidex.Opentree.WebApi", "Welvidex.Opentree.Desktop.Core", "Program.Tests");

        static OpentreeServices()
        {
            var applicationData = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "opentree-" + Guid.NewGuid()));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", applicationData.FullName);
        }

        private static string Jwt(string userId) =>
            new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(claims: new[]
            {
                new Claim("sub", userId),
                new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier", "anna")
            }));

        private (int, string, byte[]) Answer(HttpListenerRequest request, byte[] body)
        {
            string path = request.Url.AbsolutePath, text = Encoding.UTF8.GetString(body);
            if (path.StartsWith(DirectoryPath))
            {
                var service = Uri.UnescapeDataString(Uri.UnescapeDataString(path.Substring(DirectoryPath.Length)));
                return Json($"[\"{_server.BaseAddress}{service.TrimStart('/')}\"]");
            }

            if (path == "/Identity/connect/token")
            {
                return text.Contains("grant_type=password") && text.Contains("username=anna") && text.Contains("password=right")
                    ? Json($"{{\"access_token\":\"{PasswordToken}\",\"refresh_token\":\"r1\",\"token_type\":\"Bearer\",\"expires_in\":60}}")
                    : text.Contains("grant_type=refresh_token") && text.Contains("refresh_token=r1")
                    ? Json($"{{\"access_token\":\"{RefreshedToken}\",\"refresh_token\":\"r2\",\"token_type\":\"Bearer\",\"expires_in\":60}}")
                    : (400, "application/json", Encoding.UTF8.GetBytes("{\"error\":\"invalid_grant\"}"));
            }

            Calls.Enqueue((request.HttpMethod, path, text, request.Headers["Authorization"]));
            return request.HttpMethod == "GET" ? Json("{}") : (200, null, null);
        }

        private static (int, string, byte[]) Json(string json) => (200, "application/json", Encoding.UTF8.GetBytes(json));

        public void Dispose() => _server.Dispose();
    }
}
