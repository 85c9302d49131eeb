/*
 * Holds the ID column definition for the ID column view model and throws ArgumentNullException
 * when it is null.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class IdColumnViewModelInput
    {
        public Application.IDColumnDefinition ColumnDefinition { get; }

        public IdColumnViewModelInput(Application.IDColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
