/*
 * Carries the instance column definition into the instance column view model and throws
 * ArgumentNullException on null.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class InstanceColumnViewModelInput
    {
        public Application.InstanceColumnDefinition ColumnDefinition { get; }

        public InstanceColumnViewModelInput(Application.InstanceColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
