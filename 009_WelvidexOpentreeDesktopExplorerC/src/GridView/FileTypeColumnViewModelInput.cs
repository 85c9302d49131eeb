/*
 * Wraps the file type column definition for the file type column view model and rejects null with
 * ArgumentNullException at construction.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class FileTypeColumnViewModelInput
    {
        public Application.FileTypeColumnDefinition ColumnDefinition { get; }

        public FileTypeColumnViewModelInput(Application.FileTypeColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
