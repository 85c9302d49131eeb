/*
 * Carries a name column definition into the icon column and throws ArgumentNullException on null.
 * Unlike its siblings, this class is public.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class IconColumnViewModelInput
    {
        public Application.NameColumnDefinition ColumnDefinition { get; }

        public IconColumnViewModelInput(Application.NameColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
