/*
 * Sends the user's chosen keyword values for a folder back to the folder service.
 * PostSelectFolderKeywordValuesUowInput carries the keywords view model along with the task item
 * and connection. Run opens a FolderApi the same way as the matching read unit of work, maps each
 * keyword to a SelectedKeywordDto, converts every value through GetKeywordValue, and posts the
 * list against the item's instance, child and child task ids.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class PostSelectFolderKeywordValuesUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IKeywordsViewModel Keywords { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public PostSelectFolderKeywordValuesUowInput(ActionInformation actionInformation, ActionTaskItem item, IKeywordsViewModel keywords, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            // The keywords view model is required because Run reads its Keywords collection.
            Keywords = keywords ?? throw new ArgumentNullException(nameof(keywords));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal sealed class PostSelectFolderKeywordValuesUow
        : IPostSelectFolderKeywordValuesUow, IUnitOfWork
    {
        private readonly IPostSelectFolderKeywordValuesUowAggregateService _ioc;
        private readonly PostSelectFolderKeywordValuesUowInput _input;

        public PostSelectFolderKeywordValuesUow(IPostSelectFolderKeywordValuesUowAggregateService ioc, PostSelectFolderKeywordValuesUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {

            using (var api = new FolderApi(await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // ToList forces the mapping before the post, so any NotSupportedException or
                // ArgumentNullException from GetKeywordValue surfaces here and no request is sent.
                var keywords = _input.Keywords.Keywords.Select(k =>
                {
                    var result = new SelectedKeywordDto
                    {
                        KeywordId = k.Id
                    };

                    // Multi-value keywords map every value; single-value keywords become a
                    // one-element list. A keyword whose Values is neither kind leaves Values unset
                    // on the DTO.
                    if (k.Values is IMultiValueViewModel multiValue)
                    {
                        result.Values = multiValue.Values.Select(kv => GetKeywordValue(kv)).ToList();
                    }
                    else if (k.Values is ISingleValueViewModel singleValue)
                    {
                        // A single value that is null still reaches GetKeywordValue and throws
                        // ArgumentNullException.
                        result.Values = new[] { GetKeywordValue(singleValue.Value) }.ToList();
                    }

                    return result;
                }).ToList();

                await api.SelectFolderKeywordValues(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, keywords, _input.CancellationToken);
            }
        }

        /// <summary>
        /// Converts one keyword value to its transfer form while keeping its DefinedValueId. Text
        /// values send their string as is. Date values send their Ticks as text, so a value of 1
        /// tick becomes "1", and a date with no value sends an empty string. Any other type throws
        /// NotSupportedException naming its runtime type.
        /// </summary>
        private static SelectedKeywordValueDto GetKeywordValue(IKeywordValue kv)
        {
            if (kv == null)
            {
                throw new ArgumentNullException(nameof(kv));
            }
            else
            {
                if (kv is TextKeywordValue tkv)
                {
                    return new SelectedKeywordValueDto
                    {
                        DefinedKeywordValueId = tkv.DefinedValueId,
                        Value = tkv.Value
                    };
                }
                else if (kv is DateKeywordValue dkv)
                {
                    return new SelectedKeywordValueDto
                    {
                        DefinedKeywordValueId = dkv.DefinedValueId,
                        Value = dkv.Value?.Ticks.ToString() ?? string.Empty
                    };
                }
                else
                {
                    throw new NotSupportedException($"Unsupported keyword value type {kv.GetType()}");
                }
            }
        }
    }
}
