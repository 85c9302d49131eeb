/*
 * Classifies an intercepted method by its declared return type, so interceptors know whether and
 * how to wrap the returned task.
 */
using Castle.DynamicProxy;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    internal static class InterceptorHelper
    {
        public enum MethodType
        {
            Synchronous,
            AsyncAction,
            AsyncFunction
        }

        public static MethodType GetDelegateType(IInvocation invocation)
        {
            Type type = invocation.Method.ReturnType;

            // Only these exact shapes count as asynchronous; void and any return type other than
            // Task or a constructed Task<T> are treated as Synchronous.
            if (type == typeof(Task))
            {
                return MethodType.AsyncAction;
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
            {
                return MethodType.AsyncFunction;
            }

            return MethodType.Synchronous;
        }
    }
}
