/*
 * Carries the view id, cluster connection and cancellation token that a document ribbon group view
 * model is given, with the view id and connection checked on construction.
 */
using System;
using System.Threading;
using Welvidex.Opentree;

namespace Welvidex.Opentree.Desktop
{
	internal class DocumentRibbonGroupViewModelInput
	{
		public Guid ViewId { get; }

		public IClusterModel Connection { get; }

		public CancellationToken CancellationToken { get; }

		public DocumentRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty) throw new ArgumentNullException(nameof(viewId));

			ViewId             = viewId;
			// A null connection throws; the token is a struct and is stored as given.
			Connection         = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}
}
