/*
 * Supplies the web app's default async policy, which handles InvalidOperationException or a nested
 * SocketException. The caller's cancellation token is passed through along with a one-second
 * value.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace Polly
{
    public static class WebAppPolicy
    {
        public static AsyncPolicy Default(CancellationToken cancellationToken)
        {
            return RetryWhenSecurityServiceIsOffline(cancellationToken);
        }

        public static AsyncPolicy RetryWhenSecurityServiceIsOffline(CancellationToken token)
        {
            return Policy.Handle<InvalidOperationException>()
                         .OrInnerException<SocketException>()
                         .RetryForeverAsync(TimeSpan.FromSeconds(1), token);
        }

    }
}
