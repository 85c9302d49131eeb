// Stand-in for PipeMethodCalls (no registry serves it): the server end of a named pipe, one client
// at a time; a second server on the same name fails, which tells a program it is not the first.
using System;
using System.IO.Pipes;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace PipeMethodCalls
{
    public class PipeServerWithCallback<TRequesting, THandling> : IDisposable
    {
        private readonly string _pipeName;
        private readonly PipeOptions _options;
        private readonly PipeInvoker<TRequesting, THandling> _invoker;
        private NamedPipeServerStream _pipe;

        public PipeServerWithCallback(string pipeName, Func<THandling> handlerFactory, PipeOptions options = PipeOptions.None)
        {
            _pipeName = pipeName ?? throw new ArgumentNullException(nameof(pipeName));
            _options = options;
            _invoker = new PipeInvoker<TRequesting, THandling>(handlerFactory);
        }

        public void SetLogger(Action<string> logger) => _invoker.Logger = logger;

        public async Task WaitForConnectionAsync(CancellationToken cancellationToken = default)
        {
            _pipe = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, _options | PipeOptions.Asynchronous);
            await _pipe.WaitForConnectionAsync(cancellationToken);
            _invoker.Start(_pipe);
        }

        public Task<TResult> InvokeAsync<TResult>(Expression<Func<TRequesting, TResult>> expression, CancellationToken cancellationToken = default) =>
            _invoker.InvokeAsync(expression, cancellationToken);

        public void Dispose() => _pipe?.Dispose();
    }
}
