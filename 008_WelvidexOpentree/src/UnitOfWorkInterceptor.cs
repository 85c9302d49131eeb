/*
 * Interceptor that turns each intercepted asynchronous call into a unit of work. It marks the
 * scoped context as in a unit of work and lets the target run. When the returned task succeeds it
 * commits the aggregate service's transaction; otherwise it rolls back and rethrows. Elapsed time
 * is measured in UTC and compared with FoundationSettings.ExpectedMaxUowTime to choose between a
 * warning and a debug log. Synchronous methods just proceed, with no commit or rollback.
 */
using Autofac.Extras.Bootstrap;
using Castle.DynamicProxy;
using Welvidex.Opentree.Configuration;
using Serilog;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    [IocType]
    public class UnitOfWorkInterceptor : IUnitOfWorkInterceptor
    {
        private readonly IUnitOfWorkInterceptorAggregateService _ioc;
        private DateTime _start;
        private string _identifier;
        /// <summary>
        /// Must name the private generic method below exactly; the lookup runs once for the type.
        /// </summary>
        private static readonly MethodInfo _handleAsyncMethodInfo = typeof(UnitOfWorkInterceptor).GetMethod("HandleAsyncWithResult", BindingFlags.NonPublic | BindingFlags.Instance);

        public UnitOfWorkInterceptor(IUnitOfWorkInterceptorAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        }

        [DebuggerHidden]
        public void Intercept(IInvocation invocation)
        {
            // Set on every call and not reset by this class.
            _ioc.UowContext.IsInUow = true;

            _identifier = $"{invocation.TargetType.ToString()}@{invocation.InvocationTarget.GetHashCode()}";

            Log.Debug($"UOW: {(_identifier)}");

            // UTC keeps the duration free of local clock shifts such as daylight-saving changes.
            _start = DateTime.UtcNow;
            var methodExecutionType = InterceptorHelper.GetDelegateType(invocation);

            switch (methodExecutionType)
            {
                case InterceptorHelper.MethodType.AsyncAction:
                    {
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
                        invocation.Proceed();
                        break;
                    }
            }
        }

        private void ExecuteHandleAsyncWithResultUsingReflection(IInvocation invocation)
        {
            // For Task<string>, T is string, giving HandleAsyncWithResult<string>, whose
            // Task<string> replaces the original return value.
            var resultType = invocation.Method.ReturnType.GetGenericArguments()[0];
            var mi = _handleAsyncMethodInfo.MakeGenericMethod(resultType);
            invocation.ReturnValue = mi.Invoke(this, new object[] { invocation.ReturnValue });
        }

        private async Task HandleAsync(Task task)
        {
            try
            {
                await task;

                // Commit runs only after the target's task succeeds; a failing commit lands in the
                // catch and triggers a rollback too.
                await _ioc.Transaction.Commit();                

                var end = DateTime.UtcNow.Subtract(_start).TotalMilliseconds;

                var maxExpected = FoundationSettings.ExpectedMaxUowTime;

                // A limit of 0 or less turns the check off. With a limit of 500 ms, 812 ms logs a
                // warning and 430 ms a debug line.
                if (maxExpected > 0 && end > maxExpected)
                {
                    Log.Logger.ForContext<UnitOfWorkInterceptor>().Warning($"UOW: {_identifier} Completed in {end}ms which is longer than the maximum expected time of {maxExpected}ms");
                }
                else
                {
                    Log.Debug($"UOW: {_identifier} Completed in {end}ms");
                }
            }
            catch (Exception exception)
            {
                Log.Warning($"UOW: {_identifier}: failed after {DateTime.UtcNow.Subtract(_start).TotalMilliseconds}ms");
                Log.Error(exception.ToString());
                // Rollback is awaited before rethrowing, so the caller sees the exception only
                // once rollback has completed.
                await _ioc.Transaction.Rollback();
                throw;
            }
        }

        private async Task<T> HandleAsyncWithResult<T>(Task<T> task)
        {
            try
            {
                var result = await task;

                await _ioc.Transaction.Commit();

                var end = DateTime.UtcNow.Subtract(_start).TotalMilliseconds;

                var maxExpected = FoundationSettings.ExpectedMaxUowTime;

                if (maxExpected > 0 && end > maxExpected)
                {
                    Log.Logger.ForContext<UnitOfWorkInterceptor>().Warning($"UOW: {_identifier} Completed in {end}ms which is longer than the maximum expected time of {maxExpected}ms");
                }
                else
                {
                    Log.Debug($"UOW: {_identifier}: Completed in {end}ms");
                }

                return result;
            }
            catch (Exception exception)
            {
                // Here rollback runs before the failure is logged, the reverse of the order in
                // HandleAsync.
                await _ioc.Transaction.Rollback();
                Log.Warning($"UOW: {_identifier}: failed after {DateTime.UtcNow.Subtract(_start).TotalMilliseconds}ms");
                Log.Error(exception.ToString());
                throw;
            }
        }
    }
}
