/*
 * Holds the folder path entry of the available criteria list, with a selector obtained from the
 * aggregate service. The second type is the shared constructor argument that the available
 * criteria view models here all take: a view id, an optional dto, the enabled and checked flags, a
 * connection and a token.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    internal class FolderPathAvailableCriteriaViewModel : AbstractViewModel, IFolderPathAvailableCriteriaViewModel
    {
        ////Private fields
        ////Services
        private readonly IFolderPathAvailableCriteriaViewModelAggregateService _ioc;

        ////Data
        private readonly AvailableCriteriaViewModelInput _input;

        /// <summary>
        /// Represents specific criteria checkbox with his label
        /// </summary>
        public ICriteriaSelectorViewModel Selector { get; }

        public CriteriaDto Criteria { get; }

        public FolderPathAvailableCriteriaViewModel(IFolderPathAvailableCriteriaViewModelAggregateService ioc,
                                                 AvailableCriteriaViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Both arguments are checked above; the selector input then throws again on an empty
            // view id or null connection.
            Selector = _ioc.CreateCritieriaSelectorViewModel(new CriteriaSelectorViewModelInput(this,
                                                                                                _input.ViewId,
                                                                                                _input.Connection,
                                                                                                _input.CancellationToken));
        }
    }

    /// <summary>
    /// Only the path criteria view model reads IsEnabled and IsChecked among the types here; the
    /// keyword one reads Criteria. The others forward just ViewId, Connection and
    /// CancellationToken.
    /// </summary>
    public class AvailableCriteriaViewModelInput
    {
        public Guid ViewId { get; }
        public CriteriaDto Criteria { get; }
        public bool IsEnabled { get; }
        public bool IsChecked { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public AvailableCriteriaViewModelInput(Guid viewId, CriteriaDto criteria, bool isEnabled, bool isChecked, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid is rejected with ArgumentNullException rather than ArgumentException.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            // The dto is stored without a null check; callers building a keyword entry must pass a
            // KeywordCriteriaDto, since that view model casts it.
            Criteria = criteria;
            IsChecked = isChecked;
            IsEnabled = isEnabled;
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
