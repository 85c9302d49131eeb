/*
 * Wraps one keyword of an object for editing and builds the editor that fits it. Initialise uses
 * the keyword's MultiValue flag to pick a multi-value or a single-value child view model. It
 * passes on the keyword's data type, length, free-text rule, defined values and current values,
 * and makes the editor editable only when the keyword is not edited externally. Edits made in the
 * child come back through delegates that add this keyword's Id and forward them to the shared
 * KeywordUpdateCallback, where a missing delegate counts as returning -1 or nothing. Values stays
 * null until Initialise has run.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Bundles one keyword with its group, the callback that saves its changes and the token handed
    /// to the multi-value editor.
    /// </summary>
    public class KeywordViewModelInput
    {
        public KeywordViewModelInput(
            ObjectKeywordGroup keywordGroup, 
            ObjectKeyword keyword,
            KeywordUpdateCallback callback,
            System.Threading.CancellationToken cancellationToken)
        {
            this.KeywordGroup = keywordGroup ?? throw new System.ArgumentNullException(nameof(KeywordGroup));
            Keyword = keyword ?? throw new System.ArgumentNullException(nameof(keyword));
            Callback = callback ?? throw new ArgumentNullException(nameof(callback));
            CancellationToken = cancellationToken;
        }

        public ObjectKeywordGroup KeywordGroup { get; }

        public ObjectKeyword Keyword { get; }

        public KeywordUpdateCallback Callback { get; }
        public System.Threading.CancellationToken CancellationToken { get; }
    }

    [Autofac.Extras.Bootstrap.IocType]
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class KeywordViewModel : AbstractViewModel, IKeywordViewModel
    {
        private readonly IKeywordViewModelAggregateService _ioc;
        private readonly KeywordViewModelInput _input;
        private IViewModel _values;

        public ObjectKeywordGroup KeywordGroup => this._input.KeywordGroup;

        public Application.ObjectKeyword Keyword => this._input.Keyword;

        /// <summary>
        /// These properties read straight through to the keyword definition held in the input, so
        /// they cannot change after construction.
        /// </summary>
        public long Id => _input.Keyword.Keyword.Id;

        public string Alias => _input.Keyword.Keyword.Alias;

        public KeywordRequirement Requirement => _input.Keyword.Required;

        public bool Visible => _input.Keyword.Visible;

        public int Sequence => _input.Keyword.Keyword.Sequence;

        public bool EditExternally => _input.Keyword.Keyword.EditExternally;

        /// <summary>
        /// Set only by Initialise; it raises a change so bound views switch to the new editor.
        /// </summary>
        public IViewModel Values
        {
            get { return _values; }
            private set
            {
                _values = value;
                OnPropertyChanged(nameof(Values));
            }
        }

        //ctor
        public KeywordViewModel(IKeywordViewModelAggregateService ioc, KeywordViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
        }

        public void Initialise()
        {
            // ReSharper disable once MethodHasAsyncOverload
            OperationStarted();
            try
            {
                if (_input.Keyword.Keyword.MultiValue)
                {
                    var v = _ioc.CreateMultiValueViewModel.Invoke(new MultiValueViewModelInput(_input.Keyword, _input.Keyword.Keyword.DataType, _input.Keyword.Keyword.Length, _input.Keyword.Keyword.AllowFreeText,
                        !_input.Keyword.Keyword.EditExternally, _input.Keyword.Keyword.DefinedValues, _input.Keyword.Values,
                        (async o =>
                        {
                            // The value and parent id from the editor are sent with this keyword's
                            // Id. The id the callback returns goes back to the editor, or -1 when
                            // there is no ValueAdded.
                            return await (_input.Callback.ValueAdded?.Invoke((this.Id, o.Value, o.ParentKeywordValueId)) ?? System.Threading.Tasks.Task.FromResult(-1L));
                        }), async o =>
                        {
                            await (_input.Callback.ValueDeleted?.Invoke((Id, o)) ?? Task.CompletedTask);
                        }, this._input.CancellationToken));

                    v.Initialise();

                    Values = v;
                }
                else
                {
                    // A single-value keyword shows only the first stored value, or null when it
                    // has none.
                    var keywordValue = _input.Keyword.Values.FirstOrDefault();
                    // This local is captured by the lambda below, so it keeps its value from one
                    // edit to the next.
                    var addedValueId = -1L;

                    var v = _ioc.CreateSingleValueViewModel.Invoke(new SingleValueViewModelInput(_input.Keyword, _input.Keyword.Keyword.DataType, _input.Keyword.Keyword.Length, _input.Keyword.Keyword.AllowFreeText,
                        !_input.Keyword.Keyword.EditExternally, keywordValue, _input.Keyword.Keyword.DefinedValues,
                        async o =>
                        {
                            // With no parent value and no free text allowed, the value is added
                            // and its new id kept here, because o is a copy, so the next change
                            // updates it instead of adding it again; in every other case it is
                            // updated.
                            if (o.KeywordValueId == -1)
                            {
                                // Trace: the first edit arrives with id -1 while addedValueId is
                                // still -1, so it is added and an id such as 42 comes back. A
                                // later edit that again arrives with -1 takes 42 and goes to
                                // ValueUpdated.
                                o.KeywordValueId = addedValueId;
                            }
                            // When free text is allowed, or the edit carries a parent id, a value
                            // whose id is still -1 goes to ValueUpdated with that id.
                            if (o.KeywordValueId == -1 && o.ParentKeywordValueId == -1 && !_input.Keyword.Keyword.AllowFreeText)
                            {
                                // Add
                                addedValueId = await (_input.Callback.ValueAdded?.Invoke((this.Id, o.Value, o.ParentKeywordValueId)) ?? Task.FromResult(-1L));
                            }
                            else
                            {
                                await (_input.Callback.ValueUpdated?.Invoke((this.Id, o.KeywordValueId, o.Value, o.ParentKeywordValueId)) ?? Task.CompletedTask);
                            }
                        }));

                    v.Initialise();

                    Values = v;
                }
            }
            finally
            {
                // ReSharper disable once MethodHasAsyncOverload
                OperationEnded();
            }
        }

        /// <summary>
        /// Only a single-value editor follows its parent; for a multi-value editor, or before
        /// Initialise, this call does nothing.
        /// </summary>
        public void UpdateParent(long parentKeywordValueId)
        {
            if (Values is ISingleValueViewModel s)
            {
                s.UpdateParent(parentKeywordValueId);
            }
        }
    }
}
