/*
 * Holds the folder alias column definition for its column view model. The constructor throws
 * ArgumentNullException when given null.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class FolderAliasColumnViewModelInput
    {
        public Application.FolderAliasColumnDefinition ColumnDefinition { get; }

        public FolderAliasColumnViewModelInput(Application.FolderAliasColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
