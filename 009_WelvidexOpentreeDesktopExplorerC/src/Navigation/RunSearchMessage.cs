/*
 * Message asking for a search run, with a flag that defaults to true. SelectedSearch stays null
 * with the one-argument constructor. The two-argument constructor requires it to be non-null.
 */
using System;

using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class RunSearchMessage
    {
        public SearchProperties SelectedSearch { get; }
        public bool ValueHasChanged { get; }

        public RunSearchMessage(bool valueHasChanged = true)
        {
            this.ValueHasChanged = valueHasChanged;
        }

        public RunSearchMessage(bool valueHasChanged, SearchProperties selectedSearch)
            : this(valueHasChanged)
        {
            this.SelectedSearch = selectedSearch ?? throw new ArgumentNullException(nameof(selectedSearch));
        }
    }
}
