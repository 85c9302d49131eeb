/*
 * Fetches the numbering requirements for the first action task item, lets the user fill them in
 * through a numbering view model, and posts the values back as the final step of the action. The
 * Get and Post units of work each look up the FolderApi address through the connection's
 * directory. Each opens the api with the connection identity and the core service's SSL-validation
 * setting, makes one call and disposes the api. Their input classes reject null references when
 * constructed. Initialise must finish before Next can run, since Next stays disabled until
 * Numbering exists and reports valid; two server faults become flags instead of exceptions.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.WebApi;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Request for GetSelectNumberingActionUow. ActionInformation is null-checked, but Run reads
    /// only Item, Connection and CancellationToken.
    /// </summary>
    public class GetSelectNumberingActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public GetSelectNumberingActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetSelectNumberingActionUow : IGetSelectNumberingActionUow
    {
        private readonly IGetSelectNumberingActionUowAggregateService _ioc;
        private readonly GetSelectNumberingActionUowInput _input;

        public GetSelectNumberingActionUow(IGetSelectNumberingActionUowAggregateService ioc, GetSelectNumberingActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<SelectNumberingActionGetResponse> Run()
        {
            // The service address is resolved on every run, not cached. The using block disposes
            // the api even when the call throws.
            using (var api = new FolderApi(await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The item's InstanceId, ChildId and ChildTaskId select the task. The response
                // supplies the formats and the required and issued values that Initialise passes
                // into the numbering view model.
                return await api.SelectNumberingAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }

    /// <summary>
    /// Carries the user's entered values as the live view-model lists. They are read only when Run
    /// builds its dictionaries.
    /// </summary>
    public class PostSelectNumberingActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IList<IFreetypeViewModel> Freetypes { get; }

        public IList<ISequencesViewModel> Sequences { get; }

        public IList<IVersionsViewModel> Versions { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public PostSelectNumberingActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IList<IFreetypeViewModel> freetypes, IList<ISequencesViewModel> sequences, IList<IVersionsViewModel> versions, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Freetypes = freetypes ?? throw new ArgumentNullException(nameof(freetypes));
            Sequences = sequences ?? throw new ArgumentNullException(nameof(sequences));
            Versions = versions ?? throw new ArgumentNullException(nameof(versions));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PostSelectNumberingActionUow : IPostSelectNumberingActionUow
    {
        private readonly IPostSelectNumberingActionUowAggregateService _ioc;
        private readonly PostSelectNumberingActionUowInput _input;

        public PostSelectNumberingActionUow(IPostSelectNumberingActionUowAggregateService ioc, PostSelectNumberingActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            using (var api = new FolderApi(await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Each list becomes a dictionary keyed by FormatTag. A repeated or null tag makes
                // ToDictionary throw before any request is sent.
                var freetypeValues = _input.Freetypes.ToDictionary(i => i.FormatTag, i => i.CurrentValue);
                var versionsValues = _input.Versions.ToDictionary(i => i.FormatTag, i => i.CurrentValue);
                // Sequence entries are copied into SequenceDto values holding Text and Value, so
                // each CurrentValue must be non-null here.
                var sequencesValues = _input.Sequences.ToDictionary(i => i.FormatTag, i => new SequenceDto {Text = i.CurrentValue.Text, Value = i.CurrentValue.Value});
                // The overload that takes the three value dictionaries posts the user's choices
                // for the same task ids that the Get call used.
                await api.SelectNumberingAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, freetypeValues, versionsValues, sequencesValues, _input.CancellationToken);
            }
        }
    }

    [IocType(Key = "SelectNumberingActionIdentifier")]
    internal class SelectNumberingActionViewModel : AbstractViewModel, ISelectNumberingActionViewModel
    {
        private readonly ISelectNumberingActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        /// <summary>
        /// Null until Initialise has built it on the dispatcher; Next's CanExecute checks for this.
        /// </summary>
        private INumberingViewModel _numbering;
        /// <summary>
        /// Set when the last post failed with NumberAlreadyInUseFault and cleared at the start of
        /// each attempt.
        /// </summary>
        private bool _numberAlreadyInUse;
        /// <summary>
        /// Set when the last post failed with InvalidFilenameFault and cleared at the start of each
        /// attempt.
        /// </summary>
        private bool _invalidFilename;

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public IList<ActionTaskItem> Items => _input.Items;

        /// <summary>
        /// True marks this step as the last in the action flow; both intent pickers return false.
        /// </summary>
        public bool IsFinalAction => true;

        public INumberingViewModel Numbering
        {
            get => _numbering;
            set { _numbering = value; OnPropertyChanged(nameof(Numbering)); }
        }

        public bool NumberAlreadyInUse
        {
            get => _numberAlreadyInUse;
            set { _numberAlreadyInUse = value; OnPropertyChanged(nameof(NumberAlreadyInUse)); }
        }

        public bool InvalidFilename
        {
            get => _invalidFilename;
            set { _invalidFilename = value; OnPropertyChanged(nameof(InvalidFilename)); }
        }

        public ICommand Back { get; }

        public ICommand Next { get; }

        public SelectNumberingActionViewModel(ISelectNumberingActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Numbering.IsValid decides when the entered values are complete enough to post.
            Next = new RelayCommand(async o => await NextImpl(), o => !IsBusy && Numbering != null && Numbering.IsValid);
        }

        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                // The server call runs off the dispatcher; only the view-model construction below
                // is marshalled onto it.
                var getNumberingActionResponse = await _ioc.GetSelectNumberingActionUow(new GetSelectNumberingActionUowInput(ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // The numbering view model is built from seven fields of the response: the
                    // multiple flag, both formats, the required freetypes, versions and sequences,
                    // and the issued sequences.
                    Numbering = _ioc.CreateNumberingViewModel(new NumberingViewModelInput(getNumberingActionResponse.IsMultiple,
                        getNumberingActionResponse.FilenameFormat,
                        getNumberingActionResponse.NameFormat,
                        getNumberingActionResponse.RequiredFreetypes,
                        getNumberingActionResponse.RequiredVersions,
                        getNumberingActionResponse.RequiredSequences,
                        getNumberingActionResponse.IssuedSequences));
                    // Called on the new instance inside the same dispatcher callback, after the
                    // Numbering property change has been raised.
                    Numbering.Initialise();
                }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            }
            catch (Exception e)
            {
                // Logged and rethrown, so the caller of Initialise sees the failure while finally
                // still ends the busy state.
                Log.Warning($"{this}: Init failed");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task NextImpl()
        {
            OperationStarted();
            try
            {
                // Both flags are reset before each post, so an error from an earlier attempt does
                // not stay visible after a retry.
                InvalidFilename = false;
                NumberAlreadyInUse = false;
                // The post reads the current Freetypes, Sequences and Versions lists of Numbering
                // at the moment Next runs.
                await _ioc.PostSelectNumberingActionUow(new PostSelectNumberingActionUowInput(ActionInformation, Items.First(), Numbering.Freetypes, Numbering.Sequences, Numbering.Versions, _input.Connection, _input.CancellationToken)).Run();
            }
            catch (WebApiFaultException<NumberAlreadyInUseFault>)
            {
                // This fault is swallowed: NextImpl finishes normally with only the flag set for
                // the view. Other exceptions propagate.
                NumberAlreadyInUse = true;
            }
            catch (WebApiFaultException<InvalidFilenameFault>)
            {
                // Handled the same way as the number fault, but it sets the filename flag instead.
                InvalidFilename = true;
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
