/*
 * Holds the favourite ribbon group together with its empty header and its construction input. The
 * group tracks the folder the explorer last navigated to and whether that folder is already a
 * favourite. It exposes a toggle command that adds or removes the folder through unit-of-work
 * calls. Navigation messages for the view refresh the stored folder and the favourite flag, and
 * disable the group on root and instance nodes. The toggle then acts on whatever folder the last
 * folder navigation stored.
 */
namespace Welvidex.Opentree.Desktop
{
    using Autofac.Extras.Bootstrap;
    using Desktop.Core;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
    using Serilog;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows.Input;

    internal class FavouriteRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
        public FavouriteRibbonGroupHeaderViewModel()
        {
        }
    }

    internal class FavouriteRibbonGroupViewModelInput
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="FavouriteRibbonGroupViewModelInput"/> class.
        /// </summary>
        /// <param name="viewId">The view identifier.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public FavouriteRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Rejects an empty view id and a null connection. The cancellation token may be
            // default.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// Gets the view identifier.
        /// </summary>
        public Guid ViewId { get; }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        public CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// Favourite ribbon group view model.
    /// </summary>
    [IocType]
    internal class FavouriteRibbonGroupViewModel : AbstractViewModel, IFavouriteRibbonGroupViewModel
    {
        private readonly IFavouriteRibbonGroupViewModelAggregateService _ioc;

        private readonly FavouriteRibbonGroupViewModelInput _input;

        /// <summary>
        /// Favourite descriptor of the last folder navigated to. It is null before any folder
        /// navigation and stays unchanged when navigation lands on a non-folder node.
        /// </summary>
        private Application.UserFavouriteDto _selectedFolder;

        /// <summary>
        /// Backs both Enabled and IsEnabled.
        /// </summary>
        private bool _isEnabled = true;

        private bool _isFavourite;

        public FavouriteRibbonGroupViewModel(IFavouriteRibbonGroupViewModelAggregateService ioc, FavouriteRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            ToggleFavouriteCommand = new RelayCommand(async o =>
            {
                bool isChecked;
                // The parameter is the toggle's new checked state. Anything that is not a bool,
                // including null, ends the command without doing anything.
                if (o is bool isCheckedNullable)
                {
                    isChecked = isCheckedNullable;
                }
                else
                {
                    return;
                }

                OperationStarted();
                try
                {
                    // Checked adds the stored folder and unchecked removes it. A failure is logged
                    // rather than rethrown.
                    if (isChecked)
                    {
                        var addFavouritesUnitOfWork = _ioc.AddFavouritesUow
                                                    .Invoke(new AddFavouritesUowInput(this._selectedFolder, _input.Connection, _input.CancellationToken));

                        await addFavouritesUnitOfWork.Run();
                    }
                    else
                    {
                        var removeFavouritesUnitOfWork = _ioc.RemoveFavouritesUow
                                                        .Invoke(new RemoveFavouritesUowInput(this._selectedFolder, _input.Connection, _input.CancellationToken));

                        await removeFavouritesUnitOfWork.Run();
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Failed to update favourites.");
                }
                finally
                {
                    OperationEnded();
                }
            }, _ => !IsBusy);

            _ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(
                this,
                input.ViewId,
                true,
                async n =>
                {
                    OperationStarted();

                    try
                    {
                        // Cleared first, so the flag reads false for non-folder nodes and while
                        // the favourites are being fetched.
                        IsFavourite = false;
                        var selectedItem = n.Node;
                        if (selectedItem is IFolderNode folder)
                        {
                            IsEnabled = true;
                            _selectedFolder = new Application.UserFavouriteDto()
                            {
                                Type = Application.UserFavouriteTypeDto.Folder,
                                InstanceId = folder.InstanceId,
                                ObjectId = folder.Id,
                                Name = folder.Name
                            };
                            var favouriteUnitOfWork = _ioc.GetFavouritesUow
                                        .Invoke(new GetFavouritesUowInput(this._input.Connection, _input.CancellationToken));

                            var favourites = await favouriteUnitOfWork.Run();
                            // A folder counts as a favourite when any entry shares both its
                            // instance id and its object id. For example, a folder (A, 7) matches
                            // an entry (A, 7) but not (A, 8) or (B, 7).
                            IsFavourite = favourites.Any(item => item.InstanceId == folder.InstanceId && item.ObjectId == folder.Id);
                        }
                        else if ((n.Node is IRootNode) || (n.Node is IInstanceNode))
                        {
                            // Other node kinds reach neither branch, leaving IsEnabled and the
                            // stored folder unchanged.
                            IsEnabled = false;
                        }
                    }
                    finally
                    {
                        OperationEnded();
                    }
                });
        }

        /// <inheritdoc/>
        public IRibbonGroupHeaderViewModel Header => new FavouriteRibbonGroupHeaderViewModel();

        /// <inheritdoc/>
        public bool Enabled
        {
            get
            {
                return _isEnabled;
            }

            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        /// <inheritdoc/>
        public bool IsFavourite
        {
            get
            {
                return _isFavourite;
            }

            set
            {
                _isFavourite = value;
                OnPropertyChanged(nameof(IsFavourite));
            }
        }

        /// <inheritdoc/>
        public bool IsEnabled
        {
            // Reads the same field as Enabled. Each setter raises change notification only for its
            // own name.
            get
            {
                return _isEnabled;
            }

            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public ICommand ToggleFavouriteCommand { get; }
    }
}
