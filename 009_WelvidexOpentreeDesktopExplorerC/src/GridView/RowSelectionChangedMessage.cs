/*
 * Reports a set of selected rows; the list is stored as given, may be empty, and must not be null.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class RowSelectionChangedMessage
    {
        public IList<IRowItemViewModel> RowItems { get; }

        public RowSelectionChangedMessage(IList<IRowItemViewModel> rowItems)
        {
            RowItems = rowItems ?? throw new ArgumentNullException(nameof(rowItems));
        }
    }
}
