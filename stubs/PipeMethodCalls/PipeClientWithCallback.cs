// Stand-in for PipeMethodCalls (no registry serves it): the client end of a named pipe.
using System;
using System.IO;
using System.IO.Pipes;
using System.Linq.Expressions;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;

namespace PipeMethodCalls
{
    public class PipeClientWithCallback<TRequesting, THandling> : IDisposable
    {
        private readonly NamedPipeClientStream _pipe;
        private readonly PipeInvoker<TRequesting, THandling> _invoker;

        public PipeClientWithCallback(string pipeName, Func<THandling> handlerFactory, PipeOptions options = PipeOptions.None,
            TokenImpersonationLevel impersonationLevel = TokenImpersonationLevel.None, HandleInheritability inheritability = HandleInheritability.None)
        {
            _pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, options | PipeOptions.Asynchronous, impersonationLevel, inheritability);
            _invoker = new PipeInvoker<TRequesting, THandling>(handlerFactory);
        }

        public void SetLogger(Action<string> logger) => _invoker.Logger = logger;

        public async Task ConnectAsync(CancellationToken cancellationToken = default)
        {
            await _pipe.ConnectAsync(cancellationToken);
            _invoker.Start(_pipe);
        }

        public Task<TResult> InvokeAsync<TResult>(Expression<Func<TRequesting, TResult>> expression, CancellationToken cancellationToken = default) =>
            _invoker.InvokeAsync(expression, cancellationToken);

        public void Dispose() => _pipe.Dispose();
    }
}
