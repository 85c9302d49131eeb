/*
 * Submits the edited basic folder details for one action task item to the folder service. The
 * input object carries the task item, the connection, a cancellation token and the edited values:
 * name, description, two prefixes, folder type and numbering system ids, and four inherit flags.
 * The unit of work finds the folder service address through the connection's directory and opens a
 * FolderApi with the connection's identity and the core service's SSL validation setting. It then
 * posts every value in one call and returns no data.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class CopyBasicFolderDetailsActionPostUowInput
    {
        public ActionInformation            ActionInformation    { get; }
        public ActionTaskItem               Item                 { get; }
        public String                       Name                 { get; }
        public String                       Description          { get; }
        public String                       Prefix               { get; }
        public String                       ReferencePrefix      { get; }
        public long                         FolderTypeId         { get; }
        public long                         NumberingSystemId    { get; }
        public bool                         InheritKeywords      { get; }
        public bool                         InheritIntents       { get; }
        public bool                         InheritPrefix        { get; }
        public bool                         InheritReferencePrefix { get; }
        /// <summary>
        /// The connection supplies both the directory used to find the folder service and the
        /// identity the request is sent under.
        /// </summary>
        public IClusterModel                Connection          { get; }
        public CancellationToken            CancellationToken   { get; }


        /// <summary>
        /// Only actionInformation, item and connection are null-checked. The four strings may be
        /// null and are stored and sent as given. The ids and flags are stored without range
        /// checks, so any validation of them rests with the caller or the service.
        /// </summary>
        public CopyBasicFolderDetailsActionPostUowInput(ActionInformation            actionInformation,
                                            ActionTaskItem               item,
                                            String                       name,
                                            String                       description,
                                            String                       prefix,
                                            String                       referencePrefix,
                                            long                         folderTypeId,
                                            long                         numberingSystemId,
                                            bool                         inheritKeywords,
                                            bool                         inheritIntents,
                                            bool                         inheritPrefix,
                                            bool                         inheritReferencePrefix,
                                            IClusterModel                connection,
                                            CancellationToken            cancellationToken)
        {
            ActionInformation  = actionInformation  ?? throw new ArgumentNullException(nameof(actionInformation));
            Item               = item               ?? throw new ArgumentNullException(nameof(item));
            Name               = name;
            Description        = description;
            Prefix             = prefix;
            FolderTypeId       = folderTypeId;
            NumberingSystemId  = numberingSystemId;
            ReferencePrefix    = referencePrefix;
            InheritKeywords    = inheritKeywords;
            InheritIntents     = inheritIntents;
            InheritPrefix      = inheritPrefix;
            InheritReferencePrefix = inheritReferencePrefix;
            Connection         = connection         ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken  = cancellationToken;
        }
    }

    [Autofac.Extras.Bootstrap.IocType]
    class CopyBasicFolderDetailsActionPostUow : ICopyBasicFolderDetailsActionPostUow
    {
        readonly ICopyBasicFolderDetailsActionPostUowAggregateService _ioc;
        readonly CopyBasicFolderDetailsActionPostUowInput input;

        public CopyBasicFolderDetailsActionPostUow(ICopyBasicFolderDetailsActionPostUowAggregateService ioc, CopyBasicFolderDetailsActionPostUowInput input)
        {
            _ioc  = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            this.input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Completes when the service call completes. An exception from the address lookup or from
        /// the request reaches the caller, and the using declaration disposes the client either
        /// way.
        /// </summary>
        public async Task Run()
        {
            Uri httpsAddress    = await this.input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, this.input.CancellationToken);
            using FolderApi api = new FolderApi(httpsAddress, this.input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);

            // The api takes the folder type and numbering system ids before the two prefixes,
            // which is not the order of the input constructor. The compiler catches a long/string
            // mix-up, but not a swap of Name with Description, of Prefix with ReferencePrefix, or
            // of any two of the four bool flags. Keep each argument matched by name when editing
            // this call.
            await api.CopyBasicFolderDetailsAction ( this.input.Item.InstanceId,
                                                     this.input.Item.ChildId,
                                                     this.input.Item.ChildTaskId,
                                                     this.input.Name,
                                                     this.input.Description,
                                                     this.input.FolderTypeId,
                                                     this.input.NumberingSystemId,
                                                     this.input.Prefix,
                                                     this.input.ReferencePrefix,
                                                     this.input.InheritKeywords,
                                                     this.input.InheritIntents,
                                                     this.input.InheritPrefix,
                                                     this.input.InheritReferencePrefix,
                                                     this.input.CancellationToken);

        }
    }
}
