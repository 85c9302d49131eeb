/*
 * Wraps the IDL group column definition for its column view model. A null definition throws
 * ArgumentNullException.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class IdlGroupColumnViewModelInput
    {
        public Application.IDLGroupColumnDefinition ColumnDefinition { get; }

        public IdlGroupColumnViewModelInput(Application.IDLGroupColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
