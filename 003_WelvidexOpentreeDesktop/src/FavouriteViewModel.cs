/*
 * Presents one user favourite as a clickable item that moves the owning explorer view to it.
 * Command runs GotoTo, which has NavigateToFavouriteUow ask the server to navigate the view to the
 * favourite's folder or set. It then sends the returned tree, container state, statistics and path
 * state as a GotoPathMessage addressed to the same view id. Failures are only logged.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.Application;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Holds the construction data for one favourite item. A Guid.Empty view id is rejected with
    /// ArgumentNullException, as are a null favourite and a null connection.
    /// </summary>
    internal class FavouriteViewModelInput
    {
        public Guid ViewId { get; set; }
        public UserFavouriteDto Favourite { get; }
        public Welvidex.Opentree.IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public FavouriteViewModelInput(Guid viewId, UserFavouriteDto favourite, Welvidex.Opentree.IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.ViewId = viewId;
            this.Favourite = favourite ?? throw new ArgumentNullException(nameof(favourite));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class FavouriteViewModel : AbstractViewModel, IFavouriteViewModel
    {
        #region Fields
        private readonly IFavouriteViewModelAggregateService _ioc;
        private readonly FavouriteViewModelInput _input;
        #endregion

        #region Properties
        /// <summary>
        /// The display name comes straight from the favourite DTO held by the input.
        /// </summary>
        public string ObjectName => this.Favourite.Name;

        public UserFavouriteDto Favourite { get { return _input.Favourite; } }

        public ICommand Command { get; }
        #endregion

        #region Constructor
        public FavouriteViewModel(IFavouriteViewModelAggregateService ioc, FavouriteViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // The command is disabled while IsBusy is true.
            this.Command = new RelayCommand(
              async (o) => await this.GotoTo(),
               (o) => this.IsBusy == false);

        }
        #endregion

        #region Methods
        private async Task GotoTo()
        {
            this.OperationStarted();

            try
            {
                // GotoPathUow is invoked with the input to build a unit of work, and that unit's
                // Run performs the server call.
                var response = await this._ioc.GotoPathUow.Invoke(new NavigateToFavouriteUowInput(
                              this._input.ViewId,
                              this.Favourite,
                              this._input.Connection,
                              this._input.CancellationToken)).Run();

                // The message is addressed to the same view id that the navigation request named.
                this._ioc.ApplicationMessenger.Send(
                    new GotoPathMessage(
                        response.Tree,
                        response.ContainerState,
                        response.Statistics,
                        response.CurrentPathState),
                    this._input.ViewId);

            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: Failed to go to favourite");
                Log.Error(ex.ToString());
            }
            finally
            {
                this.OperationEnded();
            }
        }

        #endregion
    }
}
