/*
 * Carries the folder description column definition into its column view model. A null definition
 * throws ArgumentNullException, so ColumnDefinition is never null afterwards.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class FolderDescriptionColumnViewModelInput
    {
        public Application.FolderDescriptionColumnDefinition ColumnDefinition { get; }

        public FolderDescriptionColumnViewModelInput(Application.FolderDescriptionColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
