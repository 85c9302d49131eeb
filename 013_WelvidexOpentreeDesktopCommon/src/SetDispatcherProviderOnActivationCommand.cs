/*
 * When an object is activated, this hands it the dispatcher provider from the aggregate service,
 * but only if the object implements IDispatcherProviderConsumer; any other object is left
 * untouched. The constructor rejects a null service, so ExecuteImpl can read it without a check.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Represents the command for setting dispatchers on activation.
    /// </summary>
    /// <seealso cref="Autofac.Extras.Bootstrap.AbstractIocInterceptorCommand" />
    public class SetDispatcherProviderOnActivationCommand : AbstractIocInterceptorCommand
    {
        #region FIELDS
        private readonly ISetDispatcherProviderOnActivationAggregateService _ioc;
        #endregion

        #region CONSTRUCTOR

        internal SetDispatcherProviderOnActivationCommand(object activatedObject, ISetDispatcherProviderOnActivationAggregateService ioc) : base(activatedObject)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        }
        #endregion

        #region METHODS

        protected override void ExecuteImpl()
        {
            if (_activatedObject is IDispatcherProviderConsumer dispatcherProviderConsumer)
            {
                // The provider is read from the service each time the command runs, not cached
                // when the command is built.
                dispatcherProviderConsumer.SetDispatcherProvider(_ioc.DispatcherProvider);
            }
        }
        #endregion
    }
}
