/*
 * Supplies the server calls and tree node types for the template-intent picker.
 * GetSelectTemplateIntentsUow fetches the intent tree for one task item, and
 * PostSelectTemplateIntentUow posts the chosen intent tree node, intent and template. Each
 * resolves the FolderApi address through the connection's directory, opens the api with the
 * connection identity and the core SSL setting, and disposes it after one call. The input classes
 * throw on null references when constructed. Intent nodes hold children of either kind, while
 * template leaves carry the tree node id that posting needs.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Desktop.Common;
using Serilog;
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// ActionInformation is null-checked, but Run uses only Item, Connection and the token.
    /// </summary>
    public class GetSelectTemplateIntentsUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public GetSelectTemplateIntentsUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetSelectTemplateIntentsUow : IGetSelectTemplateIntentsUow
    {
        private readonly IGetSelectTemplateIntentsUowAggregateService _ioc;
        private readonly GetSelectTemplateIntentsUowInput _input;

        public GetSelectTemplateIntentsUow(IGetSelectTemplateIntentsUowAggregateService ioc, GetSelectTemplateIntentsUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<SelectTemplateIntentActionGetResponse> Run()
        {
            using (var api = new FolderApi(await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Returns the server's response as is, with the nested intent tree that the view
                // model later walks.
                return await api.GetSelectTemplateIntents(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }

    public class PostSelectTemplateIntentUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        /// <summary>
        /// The three ids are value types, so they are taken as given without null or range checks.
        /// </summary>
        public long IntentTreeNodeId { get; }

        public long IntentId { get; }

        public long TemplateId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public PostSelectTemplateIntentUowInput(ActionInformation actionInformation, ActionTaskItem item, long intentTreeNodeId, long intentId, long templateId, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            IntentTreeNodeId = intentTreeNodeId;
            IntentId = intentId;
            TemplateId = templateId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PostSelectTemplateIntentUow : IPostSelectTemplateIntentUow
    {
        private readonly IPostSelectTemplateIntentUowAggregateService _ioc;
        private readonly PostSelectTemplateIntentUowInput _input;

        public PostSelectTemplateIntentUow(IPostSelectTemplateIntentUowAggregateService ioc, PostSelectTemplateIntentUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            using (var api = new FolderApi(await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The argument order is tree node id, intent id, then template id. All three are
                // longs, so swapping two of them would still compile.
                await api.SelectTemplateIntent(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.IntentTreeNodeId, _input.IntentId, _input.TemplateId, _input.CancellationToken);
            }
        }
    }

    internal class TemplateIntentViewModel : AbstractTreeNodeViewModel, ITemplateIntentViewModel
    {
        /// <summary>
        /// Typed as ITreeNodeViewModel because it mixes nested intent nodes and template leaves.
        /// </summary>
        public ObservableCollection<ITreeNodeViewModel> Children { get; }
            = new ObservableCollection<ITreeNodeViewModel>();

        public TemplateIntentViewModel(long id, string name)
        {
            Id = id;
            Name = name;
        }
    }

    internal class TemplateViewModel : AbstractTreeNodeViewModel, ITemplateViewModel
    {
        /// <summary>
        /// Id of the template's node in the intent tree, kept apart from the template's own Id;
        /// Next sends both.
        /// </summary>
        public long IntentTreeNodeId { get; }

        public TemplateViewModel(long intentTreeNodeId, long id, string name)
        {
            IntentTreeNodeId = intentTreeNodeId;
            Id = id;
            Name = name;
        }
    }
}
