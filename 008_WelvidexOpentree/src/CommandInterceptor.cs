/*
 * Castle DynamicProxy interceptor that logs each intercepted call by target type and instance
 * hash. For methods returning Task or Task<T>, it replaces the returned task with a wrapper that
 * logs the elapsed time and any exception once the task finishes. Intercept classifies the call
 * through InterceptorHelper.GetDelegateType and records the start time and identifier in instance
 * fields, which the wrappers read when the task completes. Synchronous methods get only the
 * opening log line.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Castle.DynamicProxy;
using Newtonsoft.Json;
using Serilog;

namespace Welvidex.Opentree
{
    [IocType]
    public class CommandInterceptor : ICommandInterceptor
    {
        /// <summary>
        /// Looked up by name once for the type; the string must match the private generic method
        /// below, or this stays null and every Task&lt;T&gt; call throws at MakeGenericMethod.
        /// </summary>
        private static readonly MethodInfo _handleAsyncMethodInfo = typeof(CommandInterceptor).GetMethod("HandleAsyncWithResult", BindingFlags.NonPublic | BindingFlags.Instance);
        private DateTime _start;
        private string _identifier;
        [DebuggerHidden]
        public void Intercept(IInvocation invocation)
        {
            // Pairs the target type name with the instance's hash code, giving "TypeName@hash", so
            // two instances of one type can be told apart in the log.
            _identifier = $"{invocation.TargetType.ToString()}@{invocation.InvocationTarget.GetHashCode()}";

            Log.Debug($"CMD: {(_identifier)}");

            // Local time is used here, so the measured duration can be skewed by a clock or
            // daylight-saving change during the call.
            _start = DateTime.Now;
            var methodExecutionType = InterceptorHelper.GetDelegateType(invocation);

            switch (methodExecutionType)
            {
                case InterceptorHelper.MethodType.AsyncAction:
                    {
                        // For an async target, Proceed returns a task that may still be running;
                        // replacing ReturnValue makes the caller await the logging wrapper
                        // instead, so the timing covers the whole asynchronous run.
                        invocation.Proceed();
                        invocation.ReturnValue = HandleAsync((Task)invocation.ReturnValue);
                        break;
                    }

                case InterceptorHelper.MethodType.AsyncFunction:
                    {
                        invocation.Proceed();
                        ExecuteHandleAsyncWithResultUsingReflection(invocation);
                        break;
                    }

                default:
                    {
                        // Void and other non-task methods are just passed through, and no
                        // completion time is logged for them.
                        invocation.Proceed();
                        break;
                    }
            }
        }

        /// <summary>
        /// T is only known at run time: for a method returning Task&lt;int&gt;,
        /// GetGenericArguments()[0] is int, so HandleAsyncWithResult&lt;int&gt; is built and
        /// invoked with the original task, and its Task&lt;int&gt; becomes the new return value.
        /// </summary>
        private void ExecuteHandleAsyncWithResultUsingReflection(IInvocation invocation)
        {
            var resultType = invocation.Method.ReturnType.GetGenericArguments()[0];
            var mi = _handleAsyncMethodInfo.MakeGenericMethod(resultType);
            invocation.ReturnValue = mi.Invoke(this, new object[] { invocation.ReturnValue });
        }

        private async Task HandleAsync(Task task)
        {
            try
            {
                await task;
                var end = DateTime.Now;

                Log.Debug($"CMD: {_identifier} Completed in {end.Subtract(_start).TotalMilliseconds}ms");

            }
            catch (Exception exception)
            {
                var end = DateTime.Now;

                Log.Error(exception.ToString());
                Log.Debug($"CMD: {_identifier} Completed in {end.Subtract(_start).TotalMilliseconds}ms");

                // Rethrowing lets whoever awaits the wrapper see the original exception after it
                // has been logged here.
                throw;
            }
        }

        private async Task<T> HandleAsyncWithResult<T>(Task<T> task)
        {
            try
            {
                var result = await task;
                var end = DateTime.Now;
                Log.Debug($"CMD: {_identifier} Completed in {end.Subtract(_start).TotalMilliseconds}ms");
                return result;
            }
            catch (Exception exception)
            {
                var end = DateTime.Now;
                Log.Error(exception.ToString());
                Log.Debug($"CMD: {_identifier} Completed in {end.Subtract(_start).TotalMilliseconds}ms");
                throw;
            }
        }
    }
}
