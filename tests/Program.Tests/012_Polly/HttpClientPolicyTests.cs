using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Xunit;

namespace Program.Tests.Polly
{
    public class HttpClientPolicyTests
    {
        [Fact]
        public async Task WrappedHttpRequestException_IsRetried_OtherExceptionPassesAtOnce()
        {
            int calls = 0;
            await HttpClientPolicy.FailFast().ExecuteAsync(() =>
            {
                if (++calls == 1) throw new InvalidOperationException("wrapped", new HttpRequestException());
                return Task.CompletedTask;
            });
            Assert.Equal(2, calls);

            calls = 0;
            await Assert.ThrowsAsync<ArgumentException>(() => HttpClientPolicy.FailFast().ExecuteAsync(() =>
            {
                calls++;
                throw new ArgumentException();
            }));
            Assert.Equal(1, calls);
        }

        [Fact]
        public async Task FailFast_RethrowsAfterFourCalls()
        {
            int calls = 0;
            await Assert.ThrowsAsync<HttpRequestException>(() => HttpClientPolicy.FailFast().ExecuteAsync(() =>
            {
                calls++;
                throw new HttpRequestException();
            }));
            Assert.Equal(4, calls);
        }

        [Fact]
        public async Task WebAppPolicy_CancelledTokenStopsRetries()
        {
            int calls = 0;
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => WebAppPolicy.Default(new CancellationToken(true)).ExecuteAsync(() =>
            {
                calls++;
                throw new InvalidOperationException();
            }));
            Assert.Equal(1, calls);
        }
    }
}
