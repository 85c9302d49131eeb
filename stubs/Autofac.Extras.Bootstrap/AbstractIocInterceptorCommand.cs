// Stand-in for Autofac.Extras.Bootstrap (no registry serves it): the base of a command that
// [IocActivationCommand] runs on each instance the container activates.
namespace Autofac.Extras.Bootstrap
{
    public abstract class AbstractIocInterceptorCommand
    {
        protected readonly object _activatedObject;

        protected AbstractIocInterceptorCommand(object activatedObject)
        {
            _activatedObject = activatedObject;
        }

        public void Execute() => ExecuteImpl();

        protected abstract void ExecuteImpl();
    }
}
