/*
 * Holds the inputs for the teams menu entry and a menu item view model whose only content, Item,
 * is the teams settings view model. The aggregate service builds that content once, in the
 * constructor, from the same view id, root model, connection and cancellation token.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// Checked once at construction; a menu item is built from it.
	/// </summary>
	public class TeamsMenuItemViewModelInput
	{
		public Guid                    ViewId            { get; }
		public ISettingsContainerViewModel RootModel     { get; }
		public IClusterModel           Connection        { get; }
		public System.Threading.CancellationToken CancellationToken { get; }

		public TeamsMenuItemViewModelInput(Guid                     viewId,
		                                   ISettingsContainerViewModel rootModel,
		                                   IClusterModel            connection,
		                                   System.Threading.CancellationToken cancellationToken)
		{
			// An empty id counts as missing and is reported as ArgumentNullException.
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			ViewId          = viewId;
			RootModel       = rootModel ?? throw new ArgumentNullException(nameof(RootModel));
			Connection      = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}

	[IocType]
	internal class TeamsMenuItemViewModel : AbstractViewModel, ITeamsMenuItemViewModel
	{
		private readonly ITeamsMenuItemViewModelAggregateService _ioc;
		private readonly TeamsMenuItemViewModelInput _input;

		/// <summary>
		/// Set once during construction and never replaced.
		/// </summary>
		public ISettingsContainerViewModel Item { get; }

		public TeamsMenuItemViewModel(ITeamsMenuItemViewModelAggregateService ioc, TeamsMenuItemViewModelInput input)
		{
			_ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));

			// The content is created eagerly and shares the input's cancellation token, so
			// cancelling it also reaches the teams content.
			Item = ioc.CreateTeamsViewModel(new TeamsSettingsContentViewModelInput(_input.ViewId, input.RootModel, _input.Connection, _input.CancellationToken));
		}
	}
}
