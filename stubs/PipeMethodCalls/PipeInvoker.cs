// Stand-in for PipeMethodCalls (no registry serves it): both ends of a connected pipe send calls
// on the other end's handler and answer the other end's calls on their own, one JSON line a
// message: {"id","method","args"} for a call, {"id","result"} or {"id","error"} for its answer.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace PipeMethodCalls
{
    internal sealed class PipeInvoker<TRequesting, THandling>
    {
        private readonly Func<THandling> _handlerFactory;
        private readonly ConcurrentDictionary<int, TaskCompletionSource<JsonNode>> _pending = new ConcurrentDictionary<int, TaskCompletionSource<JsonNode>>();
        private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1);
        private StreamWriter _writer;
        private THandling _handler;
        private int _nextId;

        public PipeInvoker(Func<THandling> handlerFactory)
        {
            _handlerFactory = handlerFactory ?? throw new ArgumentNullException(nameof(handlerFactory));
        }

        public Action<string> Logger { get; set; }

        /// <summary>Starts answering the other end's calls on the connected pipe.</summary>
        public void Start(PipeStream pipe)
        {
            _writer = new StreamWriter(pipe) { AutoFlush = true };
            _ = Task.Run(() => ReadLoop(new StreamReader(pipe)));
        }

        public async Task<TResult> InvokeAsync<TResult>(Expression<Func<TRequesting, TResult>> expression, CancellationToken cancellationToken)
        {
            if (_writer == null)
            {
                throw new InvalidOperationException("The pipe is not connected.");
            }

            var call = expression.Body as MethodCallExpression ?? throw new ArgumentException("Only a method call can be sent.", nameof(expression));
            var arguments = new JsonArray(call.Arguments
                .Select(a => JsonSerializer.SerializeToNode(Expression.Lambda(a).Compile().DynamicInvoke(), a.Type))
                .ToArray());
            var id = Interlocked.Increment(ref _nextId);
            var answer = new TaskCompletionSource<JsonNode>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pending[id] = answer;

            Logger?.Invoke($"Calling {call.Method.Name} ({id})");
            await Write(new JsonObject { ["id"] = id, ["method"] = call.Method.Name, ["args"] = arguments });
            using (cancellationToken.Register(() => answer.TrySetCanceled()))
            {
                var result = await answer.Task;
                return result == null ? default : result.Deserialize<TResult>();
            }
        }

        private async Task ReadLoop(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    var message = JsonNode.Parse(line).AsObject();
                    var id = (int)message["id"];
                    if (message.ContainsKey("method"))
                    {
                        await Write(await Answer(id, (string)message["method"], message["args"].AsArray()));
                    }
                    else if (_pending.TryRemove(id, out var answer))
                    {
                        if (message.ContainsKey("error"))
                        {
                            answer.TrySetException(new IOException((string)message["error"]));
                        }
                        else
                        {
                            answer.TrySetResult(message["result"]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.Invoke($"Pipe read ended: {ex.Message}");
            }

            foreach (var id in _pending.Keys)
            {
                if (_pending.TryRemove(id, out var answer))
                {
                    answer.TrySetException(new IOException("The pipe was closed before the call was answered."));
                }
            }
        }

        private async Task<JsonObject> Answer(int id, string methodName, JsonArray arguments)
        {
            try
            {
                var method = typeof(THandling).GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .First(m => m.Name == methodName && m.GetParameters().Length == arguments.Count);
                var values = method.GetParameters().Select((p, i) => arguments[i]?.Deserialize(p.ParameterType)).ToArray();
                _handler ??= _handlerFactory();
                Logger?.Invoke($"Answering {methodName} ({id})");

                object result = method.Invoke(_handler, values);
                if (result is Task task)
                {
                    await task;
                    result = method.ReturnType.IsGenericType ? method.ReturnType.GetProperty("Result").GetValue(task) : null;
                }

                return new JsonObject { ["id"] = id, ["result"] = JsonSerializer.SerializeToNode(result) };
            }
            catch (Exception ex)
            {
                return new JsonObject { ["id"] = id, ["error"] = (ex.InnerException ?? ex).Message };
            }
        }

        private async Task Write(JsonObject message)
        {
            await _writeLock.WaitAsync();
            try
            {
                await _writer.WriteLineAsync(message.ToJsonString());
            }
            finally
            {
                _writeLock.Release();
            }
        }
    }
}
