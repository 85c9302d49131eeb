/*
 * Carries the editor surname column definition into the matching column view model and rejects
 * null with ArgumentNullException at construction.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class EditorSurnameColumnViewModelInput
    {
        public Application.EditorSurnameColumnDefinition ColumnDefinition { get; }

        public EditorSurnameColumnViewModelInput(Application.EditorSurnameColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
