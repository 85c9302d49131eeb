/*
 * Carries the view id, optional criteria, cluster connection and cancellation token that criteria
 * view models pass on to the containers they create.
 */
using Welvidex.Opentree.Application;
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	public class CriteriaViewModelInput
	{
		public Guid ViewId { get; }

		public CriteriaDto Criteria { get; }

		public IClusterModel Connection { get; }

		public CancellationToken CancellationToken { get; }

		public CriteriaViewModelInput(Guid viewId, CriteriaDto criteria, IClusterModel connection, CancellationToken cancellationToken)
		{
			// An empty view id is rejected, as is a null connection, while criteria may be null.
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			ViewId = viewId;
			Criteria = criteria;
			Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}
}
