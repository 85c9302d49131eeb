/*
 * Posts the keyword values the user chose for the copied folder. The input class carries the
 * keywords view model with the connection and token. Run resolves the folder service, converts
 * every keyword into a SelectedKeywordDto, and sends the whole list in one call. GetKeywordValue
 * turns each text or date value into a DTO holding its defined value id and a string value.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class PostSelectCopyFolderKeywordValuesUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IKeywordsViewModel Keywords { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public PostSelectCopyFolderKeywordValuesUowInput(ActionInformation actionInformation, ActionTaskItem item,
            IKeywordsViewModel keywords, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Keywords = keywords ?? throw new ArgumentNullException(nameof(keywords));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }


    [IocType]
    internal class PostSelectCopyFolderKeywordValuesUow : IPostSelectCopyFolderKeywordValuesUow
    {
        private readonly IPostSelectCopyFolderKeywordValuesUowAggregateService _ioc;
        private readonly PostSelectCopyFolderKeywordValuesUowInput _input;

        public PostSelectCopyFolderKeywordValuesUow(IPostSelectCopyFolderKeywordValuesUowAggregateService ioc, PostSelectCopyFolderKeywordValuesUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var folderServiceUri = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);
            using var folderApi = new FolderApi(folderServiceUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);

            // ToList builds the full list before the API call, so an invalid value throws before
            // anything is sent.
            var values = _input.Keywords.Keywords.Select(k =>
            {
                var dto = new SelectedKeywordDto
                {
                    KeywordId = k.Id
                };

                // Multi-value keywords send all their values and single-value keywords send a
                // one-element list. A keyword of neither kind is sent with Values left as the
                // DTO's initial value.
                if (k.Values is IMultiValueViewModel multi)
                {
                    dto.Values = multi.Values.Select(kv => GetKeywordValue(kv)).ToList();
                }
                else if (k.Values is ISingleValueViewModel single)
                {
                    // A single-value keyword whose Value is null reaches GetKeywordValue, which
                    // throws ArgumentNullException.
                    dto.Values = new[] { GetKeywordValue(single.Value) }.ToList();
                }

                return dto;
            }).ToList();

            // All keywords go in one request, keyed by the item's instance, child and child task
            // ids.
            await folderApi.SelectCopyFolderKeywordValues(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, values, _input.CancellationToken);
        }

        /// <summary>
        /// Maps one value by its runtime type; text and date are the only supported kinds.
        /// </summary>
        private static SelectedKeywordValueDto GetKeywordValue(IKeywordValue kv)
        {
            if (kv == null)
            {
                throw new ArgumentNullException(nameof(kv));
            }

            if (kv is TextKeywordValue text)
            {
                return new SelectedKeywordValueDto { DefinedKeywordValueId = text.DefinedValueId, Value = text.Value };
            }

            if (kv is DateKeywordValue date)
            {
                // Dates are sent as tick counts in decimal text. For example,
                // DateTime.MinValue.AddDays(1) becomes "864000000000", and an empty date becomes
                // an empty string.
                return new SelectedKeywordValueDto { DefinedKeywordValueId = date.DefinedValueId, Value = date.Value?.Ticks.ToString() ?? string.Empty };
            }

            // Any other value type throws here, which aborts the whole Run before posting.
            throw new NotSupportedException();
        }
    }
}
