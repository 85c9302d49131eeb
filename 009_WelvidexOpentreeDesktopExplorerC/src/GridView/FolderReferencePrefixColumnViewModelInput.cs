/*
 * Carries the folder reference prefix column definition into its column view model. Passing null
 * throws ArgumentNullException, so the property always holds a definition.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class FolderReferencePrefixColumnViewModelInput
    {
        public Application.FolderReferencePrefixColumnDefinition ColumnDefinition { get; }

        public FolderReferencePrefixColumnViewModelInput(Application.FolderReferencePrefixColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
