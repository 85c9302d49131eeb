/*
 * Registers middleware that lets the rest of the pipeline run first, then turns a 404 response
 * that has not started into one with marker headers and a small HTML "Not found" page.
 */
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Welvidex.Opentree.WebApi.Extensions
{
    /// <summary>
    /// Resource not found extensions
    /// </summary>
    public static class ResourceNotFoundExtensions
    {
        /// <summary>
        /// Use resource not found response
        /// </summary>
        /// <param name="app">App builder</param>
        public static void AddResourceNotFoundRoute(this IApplicationBuilder app)
        {
            app.Use(async (context, next) =>
            {
                // Awaiting the rest of the pipeline first means the status code checked below is
                // the one that later handlers set.
                await next();

                // HasStarted is true once headers have been sent, and after that they can no
                // longer be changed or added.
                if (context.Response.StatusCode == 404 && !context.Response.HasStarted)
                {
                    context.Response.Headers.Add("X-ServiceFabric", "ResourceNotFound");
                    context.Response.Headers.Add("X-Apiary", "ResourceNotFound");

                    var header = new MediaTypeHeaderValue("text/html");
                    context.Response.ContentType = header.ToString();

                    await context.Response.WriteAsync("<html><body><h1>Not found</h1></body></html>");
                }
            });
        }
    }
}
