/*
 * Message wrapping the response from saving a new search. A null response throws, and the value is
 * read-only afterwards.
 */
using System;

using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class SaveNewSearchResponseMessage
    {
        public SaveNewSearchResponse Response { get; }

        public SaveNewSearchResponseMessage(SaveNewSearchResponse response)
        {
            this.Response = response ?? throw new ArgumentNullException(nameof(response));
        }
    }
}
