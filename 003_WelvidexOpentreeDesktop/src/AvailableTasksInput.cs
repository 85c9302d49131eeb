/*
 * Bundles the arguments for loading available tasks (view id, cluster connection, cancellation
 * token), each checked once when constructed.
 */
using System;
using System.Threading;
using System.Windows;
using Autofac.Extras.Bootstrap;
using MahApps.Metro.Controls;

namespace Welvidex.Opentree.Desktop
{
	class AvailableTasksInput
	{
		public AvailableTasksInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
		{
			// An empty Guid is rejected just like a null connection, so every instance carries a
			// non-empty view id.
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			ViewId = viewId;
			Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}

		public Guid ViewId { get; }
		public IClusterModel Connection { get; }
		public CancellationToken CancellationToken { get; }
	}
}
