namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    /// <summary>
    /// Input required for the <see cref="ManageFolderSecurityActionPostUow"/>.
    /// </summary>
    public class ManageFolderSecurityActionPostUowInput
    {
        /// <summary>
        /// Instantiates a new instance of the <see cref="ManageFolderSecurityActionPostUowInput"/> class.
        /// </summary>
        /// <param name="actionInformation">The information relating to the ActionTask.</param>
        /// <param name="item">The item in which the information has been requested for.</param>
        /// <param name="connection">The cluster model in which the request is taking place.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public ManageFolderSecurityActionPostUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // ActionInformation, item and connection must be non-null. The token is a value type
            // and is taken as given.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// The information relating to the ActionTask.
        /// </summary>
        public ActionInformation ActionInformation { get; }

        /// <summary>
        /// The item in which the information has been requested for.
        /// </summary>
        public ActionTaskItem Item { get; }

        /// <summary>
        /// The cluster model in which the request is taking place.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// The cancellation token.
        /// </summary>
        public System.Threading.CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// Unit of work that groups the necessary operations related to the Post of the FolderApi.ManageFolderSecurityAction endpoint.
    /// All external dependencies have been abstracted, that allows for simple and quick unit and integration testing.<br/>
    /// All classes with the at least one ioc dependency should follow <see cref="ManageFolderSecurityActionPostUow"/> structure in order for unit tests to validate all dependencies are passed in.
    /// </summary>
    [IocType]
    internal class ManageFolderSecurityActionPostUow
        : IManageFolderSecurityActionPostUow
    {
        private readonly IManageFolderSecurityActionPostUowAggregateService _ioc;
        private readonly ManageFolderSecurityActionPostUowInput _input;

        /// <summary>
        /// Instantiates a new instance of the <see cref="ManageFolderSecurityActionPostUow"/> class.
        /// </summary>
        /// <param name="ioc">The IOC container for all dependencies of this class.</param>
        /// <param name="input">The input required to set up this class.</param>
        public ManageFolderSecurityActionPostUow(
            IManageFolderSecurityActionPostUowAggregateService ioc,
            ManageFolderSecurityActionPostUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>Runs the unit of work.</summary>
        public async Task Run()
        {
            // The service address is resolved each run, and the FolderApi is disposed once the
            // request finishes.
            var baseUri = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);
            using (var folderApi = new FolderApi(baseUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The request sends only the item's ids and no body, so whatever the server
                // changes is fixed by the endpoint alone.
                await folderApi.ManageFolderSecurityActionPost(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }
}
