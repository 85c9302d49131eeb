/*
 * Sends a document child task's chosen keyword values to the folder service. Run converts each
 * keyword view model into a SelectedKeywordDto keyed by keyword id. A multi-value keyword becomes
 * a list of all its values, and a single-value keyword becomes a one-item list. It then posts the
 * whole list for the item's instance, child and child task ids, through a FolderApi opened from
 * the connection's directory and identity.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    public class PostSelectDocumentKeywordValuesUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IKeywordsViewModel Keywords { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public PostSelectDocumentKeywordValuesUowInput(ActionInformation actionInformation, ActionTaskItem item, IKeywordsViewModel keywords, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Keywords = keywords ?? throw new ArgumentNullException(nameof(keywords));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PostSelectDocumentKeywordValuesUow : IPostSelectDocumentKeywordValuesUow
    {
        private readonly IPostSelectDocumentKeywordValuesUowAggregateService _ioc;
        private readonly PostSelectDocumentKeywordValuesUowInput _input;

        public PostSelectDocumentKeywordValuesUow(IPostSelectDocumentKeywordValuesUowAggregateService ioc,
                                                  PostSelectDocumentKeywordValuesUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var folderApiAddress = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            using var api = new FolderApi(folderApiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // ToList runs every conversion before the post, so a value that GetKeywordValue cannot
            // convert throws here and nothing is sent. A keyword whose Values is neither
            // multi-value nor single-value is sent with Values left at the DTO's default.
            var keywords = _input.Keywords.Keywords.Select(k =>
            {
                SelectedKeywordDto result = new SelectedKeywordDto() { KeywordId = k.Id };
                if (k.Values is IMultiValueViewModel mvvp)
                {
                    result.Values = mvvp.Values.Select(kv => GetKeywordValue(kv)).ToList();
                }
                else if (k.Values is ISingleValueViewModel svvp)
                {
                    // A null single value reaches GetKeywordValue and throws
                    // ArgumentNullException.
                    result.Values = new[] { GetKeywordValue(svvp.Value) }.ToList();
                }
                return result;
            }).ToList();
            await api.SelectDocumentKeywordValues(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, keywords, _input.CancellationToken);
        }

        /// <summary>
        /// Maps a text value to its defined value id and its text. Maps a date value to its defined
        /// value id and the date's Ticks as a decimal string, so Ticks of 42 becomes "42"; a date
        /// with no Value becomes an empty string. Other value types throw NotImplementedException.
        /// </summary>
        private static SelectedKeywordValueDto GetKeywordValue(IKeywordValue kv)
        {
            if (kv is null)
            {
                throw new ArgumentNullException(nameof(kv));
            }

            if (kv is TextKeywordValue textValue)
            {
                return new SelectedKeywordValueDto() {DefinedKeywordValueId = textValue.DefinedValueId, Value = textValue.Value };
            }
            else if (kv is DateKeywordValue dateValue)
            {
                return new SelectedKeywordValueDto() { DefinedKeywordValueId = dateValue.DefinedValueId, Value = dateValue.Value?.Ticks.ToString() ?? String.Empty };
            }

            throw new NotImplementedException();
        }
    }
}
