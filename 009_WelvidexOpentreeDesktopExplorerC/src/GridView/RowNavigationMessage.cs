/*
 * Asks listeners to navigate into one row; the row item is required, and null throws
 * ArgumentNullException.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class RowNavigationMessage
    {
        public IRowItemViewModel RowItem { get; }
                                
        public RowNavigationMessage(IRowItemViewModel rowItem)
        {
            RowItem = rowItem ?? throw new ArgumentNullException(nameof(rowItem));
        }
    }
}
