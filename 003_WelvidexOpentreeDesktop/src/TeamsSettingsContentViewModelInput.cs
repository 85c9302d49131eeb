/*
 * Carries the view id, root settings container, cluster connection and cancellation token used to
 * build the teams settings content, checked once in the constructor and read-only afterwards.
 */
using System;
using System.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
	public class TeamsSettingsContentViewModelInput
	{
		public Guid                 ViewId { get; }
		public ISettingsContainerViewModel RootModel { get; }
		public IClusterModel        Connection { get; }
		public CancellationToken    CancellationToken { get; }

		public TeamsSettingsContentViewModelInput(Guid                 viewId,
		                                          ISettingsContainerViewModel rootModel,
		                                          IClusterModel        connection,
		                                          CancellationToken    cancellationToken)
		{
			// An empty id counts as missing and is reported as ArgumentNullException, as a null
			// root model or connection would be.
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			ViewId = viewId;
			RootModel = rootModel ?? throw new ArgumentNullException(nameof(rootModel));
			Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}
}
