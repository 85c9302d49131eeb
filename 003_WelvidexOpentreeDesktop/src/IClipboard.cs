/*
 * Clipboard contract over a list of ClipboardItem values. CopyAsync takes a list of items, and
 * PopAsync yields one ClipboardItem for a given ObjectType. Both calls accept a cancellation
 * token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
	public interface IClipboard
	{
		IList<ClipboardItem> CurrentItems { get; }

		Task CopyAsync(IList<ClipboardItem> items, CancellationToken cancellationToken);

		Task<ClipboardItem> PopAsync(ObjectType objectType, CancellationToken cancellationToken);
	}
}
