/*
 * Message carrying the response of running a saved search. The response is required and read-only
 * after construction.
 */
using System;

using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class RunSavedSearchMessage
    {
        public RunSavedSearchResponse SavedSearch { get; }

        public RunSavedSearchMessage(RunSavedSearchResponse savedSearch)
        {
            this.SavedSearch = savedSearch ?? throw new ArgumentNullException(nameof(savedSearch));
        }
    }
}
