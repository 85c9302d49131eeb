/*
 * Sends the keyword values chosen for a copy action to the folder service. The input class checks
 * and holds the action, the item, the keyword view model, the connection and a cancellation token.
 * Run looks up the folder service address through the connection's directory and opens a FolderApi
 * with the connection's identity and the core service's SSL-validation setting. It then converts
 * every keyword into a SelectedKeywordDto and posts the list for the item's instance, child and
 * child task. GetKeywordValue maps one keyword value into its DTO form.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Encapsulates the IOC input to the <see cref="PostSelectCopyKeywordValuesUow"/>.
    /// </summary>
    internal class PostSelectCopyKeywordValuesUowInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="actionInformation">The <see cref="ActionInformation"/> of the active action.</param>
        /// <param name="item">The current item.</param>
        /// <param name="keywords">The SelectCopyKeywordValues with it's collection of keywords.</param>
        /// <param name="connection">The host key.</param>
        /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/> for cancellation of this task (optional).</param>
        public PostSelectCopyKeywordValuesUowInput(ActionInformation actionInformation, ActionTaskItem item, IKeywordsViewModel keywords, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // A null action, item, keywords or connection throws ArgumentNullException at
            // construction, so Run can dereference them without further checks; the token is a
            // struct and needs no check.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Keywords = keywords ?? throw new ArgumentNullException(nameof(keywords));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// The <see cref="ActionInformation"/> describing the action.
        /// </summary>
        public ActionInformation ActionInformation { get; }

        /// <summary>
        /// The current item.
        /// </summary>
        public ActionTaskItem Item { get; }

        /// <summary>
        /// The keywords and values to write.
        /// </summary>
        public IKeywordsViewModel Keywords { get; }

        /// <summary>
        /// The host key.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// <see cref="System.Threading.CancellationToken"/> for cancellation of this task.
        /// </summary>
        public System.Threading.CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// Provides services to <see cref="PostSelectCopyKeywordValuesUow"/> via the Inversion of Control.
    /// </summary>
    [IocType]
    internal class PostSelectCopyKeywordValuesUow : IPostSelectCopyKeywordValuesUow
    {
        #region Dependent Services

        private readonly IPostSelectCopyKeywordValuesUowAggregateService _ioc;

        #endregion // Dependent Services

        private readonly PostSelectCopyKeywordValuesUowInput _input;

        public PostSelectCopyKeywordValuesUow(PostSelectCopyKeywordValuesUowInput input, IPostSelectCopyKeywordValuesUowAggregateService ioc)
        {
            // Both dependencies are required, so a missing one fails when the unit is built rather
            // than part way through Run.
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            // The address is looked up again on every Run, and the same token is passed to this
            // lookup as well as to the later post.
            var folderServiceAddress = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            // The using block disposes the FolderApi once the post completes or throws.
            using (FolderApi folderApi = new FolderApi(folderServiceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {

                // Select alone is lazy, but the ToList at the end runs the conversion here, so a
                // null or unsupported value throws before any request is sent.
                var selectKeywordDtoList =
                    _input.Keywords.Keywords.Select(
                        k =>
                        {
                            var selectedKeyword = new SelectedKeywordDto
                            {
                                KeywordId = k.Id
                            };
                            // A keyword whose Values is neither multi- nor single-valued keeps the
                            // DTO's initial Values and is sent with only its KeywordId.
                            if (k.Values is IMultiValueViewModel multiValue)
                            {
                                // Each value becomes one DTO in the same order; for example, three
                                // text values give a list of three entries, and an empty
                                // multi-value gives an empty list.
                                selectedKeyword.Values = multiValue.Values.Select(kv => GetKeywordValue(kv)).ToList();
                            }
                            else if (k.Values is ISingleValueViewModel singleValue)
                            {
                                // The single value is wrapped in a one-element array and turned
                                // into a list so that both branches assign a list; a null Value
                                // throws ArgumentNullException from GetKeywordValue.
                                SelectedKeywordValueDto[] selectedKeywordValuesArray = { GetKeywordValue(singleValue.Value) };
                                selectedKeyword.Values = selectedKeywordValuesArray.ToList();
                            }
                            return selectedKeyword;
                        }).ToList();

                await folderApi.SelectCopyKeywordValues(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, selectKeywordDtoList, _input.CancellationToken);
            }
        }

        /// <summary>
        /// Chooses the DTO form from the runtime type of the value: text and date values copy their
        /// defined value id, and any other type throws NotSupportedException, which ends the whole
        /// Run.
        /// </summary>
        private static SelectedKeywordValueDto GetKeywordValue(IKeywordValue kv)
        {
            if(kv == null)
            {
                throw new ArgumentNullException(nameof(kv));
            }

            if (kv is TextKeywordValue tvk)
            {
                return new SelectedKeywordValueDto
                {
                    DefinedKeywordValueId = tvk.DefinedValueId,
                    Value = tvk.Value
                };
            }

            if (kv is DateKeywordValue dvk)
            {
                // A date is sent as its Ticks in decimal text and a missing date as an empty
                // string; for example, one day after 1 January 0001 at midnight gives
                // "864000000000".
                return new SelectedKeywordValueDto
                {
                    DefinedKeywordValueId = dvk.DefinedValueId,
                    Value = dvk.Value == null ? string.Empty : dvk.Value.Value.Ticks.ToString()
                };
            }

            throw new NotSupportedException();
        }
    }
}
