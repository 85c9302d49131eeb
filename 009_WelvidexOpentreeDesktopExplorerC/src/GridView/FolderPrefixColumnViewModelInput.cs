/*
 * Wraps the folder prefix column definition for its column view model and throws
 * ArgumentNullException when the definition is null.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class FolderPrefixColumnViewModelInput
    {
        public Application.FolderPrefixColumnDefinition ColumnDefinition { get; }

        public FolderPrefixColumnViewModelInput(Application.FolderPrefixColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
