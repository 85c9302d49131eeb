/*
 * Sends edited basic folder details for one action task item to the folder web service.
 * BasicFolderDetailsActionPostUowInput carries the values. BasicFolderDetailsActionPostUow.Run
 * resolves the folder service address from the connection's directory, opens a FolderApi client
 * with the connection's identity and the core model's SSL setting, and posts the values. Nothing
 * is returned, so failures surface only as exceptions from the awaited calls.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree;
    using Welvidex.Opentree.Desktop.Core.Service.Application;
    using Welvidex.Opentree.WebApi;

    public class BasicFolderDetailsActionPostUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public string Name { get; }

        public string Description { get; }
        
        public string Prefix { get; }

        public string ReferencePrefix { get; }

        public long FolderTypeId { get; }

        public long NumberingSystemId { get; }

        public bool InheritKeywords { get; }

        public bool InheritIntents { get; }

        public bool InheritPrefix { get; }

        public bool InheritReferencePrefix { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        /// <summary>
        /// Only actionInformation, item and connection are null-checked. The strings pass through
        /// as given, so a caller that wants an empty description must substitute it, as the view
        /// model does. The ids are also passed unchanged, and the view model sends -1 when no
        /// folder type or numbering system is selected.
        /// </summary>
        public BasicFolderDetailsActionPostUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            string name,
            string description,
            string prefix,
            string referencePrefix,
            long folderTypeId,
            long numberingSystemId,
            bool inheritKeywords,
            bool inheritIntents,
            bool inheritPrefix,
            bool inheritReferencePrefix,
            IClusterModel connection,
            System.Threading.CancellationToken cancellationToken)
        {
            this.ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            this.Item = item ?? throw new ArgumentNullException(nameof(item));
            this.Name = name;
            this.Description = description;
            this.Prefix = prefix;
            this.FolderTypeId = folderTypeId;
            this.NumberingSystemId = numberingSystemId;
            this.ReferencePrefix = referencePrefix;
            this.InheritKeywords = inheritKeywords;
            this.InheritIntents = inheritIntents;
            this.InheritPrefix = inheritPrefix;
            this.InheritReferencePrefix = inheritReferencePrefix;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class BasicFolderDetailsActionPostUow : IBasicFolderDetailsActionPostUow
    {
        readonly IBasicFolderDetailsActionPostUowAggregateService _ioc;
        readonly BasicFolderDetailsActionPostUowInput _input;

        public BasicFolderDetailsActionPostUow(IBasicFolderDetailsActionPostUowAggregateService ioc, BasicFolderDetailsActionPostUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var folderAddress = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            // The client is disposed at the end of Run, after the awaited post has completed.
            using var folderClient = new FolderApi(folderAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);

            // The client's positional order differs from the input's constructor: here the folder
            // type and numbering system ids come before the two prefixes. Swapping neighbouring
            // arguments of the same type would still compile, so keep this list aligned with the
            // client's parameter order.
            await folderClient.BasicFolderDetailsAction(
                _input.Item.InstanceId,
                _input.Item.ChildId,
                _input.Item.ChildTaskId,
                _input.Name,
                _input.Description,
                _input.FolderTypeId,
                _input.NumberingSystemId,
                _input.Prefix,
                _input.ReferencePrefix,
                _input.InheritKeywords,
                _input.InheritIntents,
                _input.InheritPrefix,
                _input.InheritReferencePrefix,
                _input.CancellationToken);
        }
    }
}
