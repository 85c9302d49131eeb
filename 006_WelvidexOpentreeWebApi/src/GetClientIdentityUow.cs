using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Microsoft.AspNetCore.Http;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Get client identity unit of work
    /// </summary>
    [IocType]
    public class GetClientIdentityUow : IGetClientIdentityUow
    {
        /// <summary>
        /// Ioc aggregate service
        /// </summary>
        private IGetClientIdentityUowAggregateService _ioc;

        /// <summary>
        /// GetClientIdentity input
        /// </summary>
        private GetClientIdentityInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetClientIdentityUow"/> class.
        /// </summary>
        /// <param name="input">GetClientIdenitty input</param>
        /// <param name="ioc">Ioc aggregate service</param>
        internal GetClientIdentityUow(GetClientIdentityInput input, IGetClientIdentityUowAggregateService ioc)
        {
            // Both are required; a null fails at construction, not when Run is called.
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Run the unit of work
        /// </summary>
        /// <returns>UserClientIdentity</returns>
        public Task<UserClientIdentity> Run()
        {
            // Builds a command for this input through the factory and returns its task without
            // awaiting. Exceptions thrown synchronously by Execute come straight out of Run.
            return _ioc.GetClientIdentityCommand(_input).Execute();
        }
    }
}
