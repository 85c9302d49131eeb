namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    /// <summary>
    /// Input required for the <see cref="ManageFolderSecurityActionPatchUow"/>.
    /// </summary>
    public class ManageFolderSecurityActionPatchUowInput
    {
        /// <summary>
        /// Instantiates a new instance of the <see cref="ManageFolderSecurityActionPatchUowInput"/> class.
        /// </summary>
        /// <param name="item">The item in which the information has been requested for.</param>
        /// <param name="teamId">The team Id that is to be patched.</param>
        /// <param name="patchOperation">The patch operation that should be used.</param>
        /// <param name="connection">The cluster model in which the request is taking place.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public ManageFolderSecurityActionPatchUowInput(ActionTaskItem item, Guid teamId, ManageFolderSecurityActionOperation patchOperation, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty Guid is rejected as if it were null, because an all-zero team id cannot
            // name a team to change.
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            // ActionInformation is never set in this constructor, so it always stays null for this
            // input.
            Item = item ?? throw new ArgumentNullException(nameof(item));

            TeamId = teamId;

            // The operation enum is taken without a range check, so any value is passed on to the
            // server unchanged.
            PatchOperation = patchOperation;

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
        /// The team Id that is to be patched.
        /// </summary>
        public Guid TeamId { get; }

        /// <summary>
        /// The patch operation that should be used.
        /// </summary>
        public ManageFolderSecurityActionOperation PatchOperation { get; }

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
    /// Unit of work that groups the necessary operations related to the Patch of the FolderApi.ManageFolderSecurityAction endpoint.
    /// All external dependencies have been abstracted, that allows for simple and quick unit and integration testing.<br/>
    /// All classes with the at least one ioc dependency should follow <see cref="ManageFolderSecurityActionPatchUow"/> structure in order for unit tests to validate all dependencies are passed in.
    /// </summary>
    [IocType]
    internal class ManageFolderSecurityActionPatchUow
        : IManageFolderSecurityActionPatchUow
    {
        private readonly IManageFolderSecurityActionPatchUowAggregateService _ioc;
        private readonly ManageFolderSecurityActionPatchUowInput _input;

        /// <summary>
        /// Instantiates a new instance of the <see cref="ManageFolderSecurityActionPatchUow"/> class.
        /// </summary>
        /// <param name="ioc">The IOC container for all dependencies of this class.</param>
        /// <param name="input">The input required to set up this class.</param>
        public ManageFolderSecurityActionPatchUow(
            IManageFolderSecurityActionPatchUowAggregateService ioc,
            ManageFolderSecurityActionPatchUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>Runs the unit of work.</summary>
        public async Task Run()
        {
            var baseUri = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);
            using (var folderApi = new FolderApi(baseUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // One team and one operation are sent per request. Changing several teams takes
                // one Run per team.
                var request = new ManageFolderSecurityActionPatchRequest
                {
                    TeamId = _input.TeamId,
                    Operation = _input.PatchOperation,
                };

                // The patch targets the folder named by the item's three ids.
                await folderApi.ManageFolderSecurityActionPatch(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, request, _input.CancellationToken);
            }
        }
    }
}
