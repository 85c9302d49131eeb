namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    /// <summary>
    /// Input required for the <see cref="ManageFolderSecurityActionGetUow"/>.
    /// </summary>
    public class ManageFolderSecurityActionGetUowInput
    {
        /// <summary>
        /// Instantiates a new instance of the <see cref="ManageFolderSecurityActionGetUowInput"/> class.
        /// </summary>
        /// <param name="actionInformation">The information relating to the ActionTask.</param>
        /// <param name="item">The item in which the information has been requested for.</param>
        /// <param name="connection">The cluster model in which the request is taking place.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public ManageFolderSecurityActionGetUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // The cancellation token is a struct and needs no null check. The other three
            // arguments must be non-null.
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
    /// Unit of work that groups the necessary operations related to the Get of the FolderApi.ManageFolderSecurityAction endpoint.
    /// All external dependencies have been abstracted, that allows for simple and quick unit and integration testing.<br/>
    /// All classes with the at least one ioc dependency should follow <see cref="ManageFolderSecurityActionGetUow"/> structure in order for unit tests to validate all dependencies are passed in.
    /// </summary>
    [IocType]
    internal class ManageFolderSecurityActionGetUow
        : IManageFolderSecurityActionGetUow
    {
        private readonly IManageFolderSecurityActionGetUowAggregateService _ioc;
        private readonly ManageFolderSecurityActionGetUowInput _input;

        /// <summary>
        /// Instantiates a new instance of the <see cref="ManageFolderSecurityActionGetUow"/> class.
        /// </summary>
        /// <param name="ioc">The IOC container for all dependencies of this class.</param>
        /// <param name="input">The input required to set up this class.</param>
        public ManageFolderSecurityActionGetUow(
            IManageFolderSecurityActionGetUowAggregateService ioc,
            ManageFolderSecurityActionGetUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>Runs the unit of work.</summary>
        public async Task<ManageFolderSecurityActionGetResponse> Run()
        {
            // The address is looked up on each run, then a FolderApi is created for this one
            // request and disposed straight after.
            var baseUri = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);
            using (var folderApi = new FolderApi(baseUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The folder is identified by the instance, child and child task ids of the item.
                var drawingSetUpDetails = await folderApi.ManageFolderSecurityActionGet(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
                return drawingSetUpDetails;
            }
        }
    }
}
