/*
 * Carries one grid column and whether it is selected; a null column throws ArgumentNullException
 * when the message is built.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class ColumnConfigurationChangedMessage
    {
        public IGridColumnViewModel Column { get; }
        public bool Selected { get; }

        public ColumnConfigurationChangedMessage(IGridColumnViewModel column, bool selected)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
            Selected = selected;
        }
    }
}
