/*
 * Builds the editors for every keyword in an object's keyword groups and links dependent keywords
 * to their parents. Initialise wraps the caller's callback in three local functions. Before
 * forwarding a change, each of them pushes a parent value id to every keyword whose ParentId
 * equals the changed keyword's Id. It then creates one KeywordViewModel per keyword on the
 * dispatcher, using the wrapped callback. AllMandatorySet reads the built editors to tell whether
 * every mandatory keyword holds a valid value.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Input for KeywordsViewModel: the groups to show, the callback that saves keyword changes,
    /// and a token for the dispatcher work and the child editors.
    /// </summary>
    public class KeywordsViewModelInput
    {
        public KeywordsViewModelInput(
            System.Collections.Generic.IEnumerable<ObjectKeywordGroup> keywordGroups,
            KeywordUpdateCallback callback,
            System.Threading.CancellationToken cancellationToken)
        {
            KeywordGroups = keywordGroups ?? throw new System.ArgumentNullException(nameof(keywordGroups));
            Callback = callback ?? throw new ArgumentNullException(nameof(callback));
            CancellationToken = cancellationToken;
        }

        public System.Collections.Generic.IEnumerable<ObjectKeywordGroup> KeywordGroups { get; }

        public KeywordUpdateCallback Callback { get; }
        public System.Threading.CancellationToken CancellationToken { get; }
    }

    [IocType]
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class KeywordsViewModel : AbstractViewModel, IKeywordsViewModel
    {
        private readonly IKeywordsViewModelAggregateService _ioc;
        private readonly KeywordsViewModelInput _input;

        public ObservableCollection<IKeywordViewModel> Keywords { get; } = new ObservableCollection<IKeywordViewModel>();

        //ctor
        public KeywordsViewModel(IKeywordsViewModelAggregateService ioc, KeywordsViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
        }

        public async Task Initialise()
        {
            // ReSharper disable once MethodHasAsyncOverload
            OperationStarted();
            try
            {
                // Children are looked up in Keywords when the edit happens, not when this function
                // is made, so they are found among the editors built further down. The changed
                // keyword's Id is matched against each child's ParentId.
                Task<long> ValueAdded((long KeywordId, string Value, long ParentKeywordValueId) parameters)
                {
                    var childKeywords = Keywords
                        .Where(i => i.Keyword.Keyword.ParentId == parameters.KeywordId);

                    foreach (var childKeyword in childKeywords)
                    {
                        // Children receive the ParentKeywordValueId carried by the change before
                        // the outer callback runs, so if that callback then fails, the children
                        // keep the new parent.
                        childKeyword.UpdateParent(parameters.ParentKeywordValueId);
                    }

                    // Without an outer ValueAdded the new id is -1, the same fallback the child
                    // editors use.
                    return _input.Callback.ValueAdded?.Invoke(parameters) ?? Task.FromResult(-1L);
                }

                Task ValueUpdated((long KeywordId, long KeywordValueId, string Value, long ParentKeywordValueId) parameters)
                {
                    var childKeywords = Keywords
                        .Where(i => i.Keyword.Keyword.ParentId == parameters.KeywordId);

                    foreach (var childKeyword in childKeywords)
                    {
                        childKeyword.UpdateParent(parameters.ParentKeywordValueId);
                    }

                    return _input.Callback.ValueUpdated?.Invoke(parameters) ?? Task.CompletedTask;
                }

                Task ValueDeleted((long KeywordId, long KeywordValueId) parameters)
                {
                    var childKeywords = Keywords
                        .Where(i => i.Keyword.Keyword.ParentId == parameters.KeywordId);

                    foreach (var childKeyword in childKeywords)
                    {
                        // Deleting a parent value sets its children to -1, the value used
                        // throughout for no parent.
                        childKeyword.UpdateParent(-1);
                    }

                    return _input.Callback.ValueDeleted?.Invoke(parameters) ?? Task.CompletedTask;
                }

                // Every keyword gets this wrapper rather than _input.Callback, so each change
                // passes through the parent handling above.
                var updateCallback = new KeywordUpdateCallback
                {
                    ValueAdded = ValueAdded,
                    ValueUpdated = ValueUpdated,
                    ValueDeleted = ValueDeleted
                };

                // Keywords is bound to the UI, so it is cleared and rebuilt on the dispatcher;
                // calling Initialise again replaces the editors instead of adding more.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    Keywords.Clear();

                    foreach (var o in _input.KeywordGroups)
                    {
                        foreach (var k in o.Keywords)
                        {
                            // The order follows the groups and then the keywords within each
                            // group, and each editor is initialised before it is added.
                            var d = _ioc.CreateKeywordViewModel.Invoke(
                                new KeywordViewModelInput(o, k, updateCallback, _input.CancellationToken));
                            d.Initialise();

                            Keywords.Add(d);
                        }
                    }
                }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);                
            }
            finally
            {
                // ReSharper disable once MethodHasAsyncOverload
                OperationEnded();
            }
        }

        public bool AllMandatorySet()
        {
            // A mandatory keyword counts as not set when no entry in its multi-value list
            // validates (an empty list included) or when its single value fails validation.
            var anyNotSet = Keywords
                .Where(k => k.Requirement == KeywordRequirement.Mandatory)
                .Any(k =>
                {
                    if (k.Values is IMultiValueViewModel multivalue)
                    {
                        return !multivalue.Values.Any(i => i.Validate());
                    }

                    if (k.Values is ISingleValueViewModel singleValue)
                    {
                        return !singleValue.Value.Validate();
                    }

                    // Any other kind of editor, or none, counts as set, and with no keywords at
                    // all the result is true.
                    return false;
                });

            // ReSharper disable once SimplifyLinqExpression
            return !anyNotSet;
        }
    }

    /// <summary>
    /// Delegates that save keyword changes. Any of them may be null, and callers then fall back to
    /// -1 for an added id or to a completed task.
    /// </summary>
    public class KeywordUpdateCallback
    {
        public System.Func<(long KeywordId, long KeywordValueId, string Value, long ParentKeywordValueId), System.Threading.Tasks.Task> ValueUpdated { get; set; }

        public System.Func<(long KeywordId, long KeywordValueId), Task> ValueDeleted { get; set; }

        public System.Func<(long KeywordId, string Value, long ParentKeywordValueId), Task<long>> ValueAdded { get; set; }
    }
}
