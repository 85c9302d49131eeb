/*
 * Holds an instance id column definition in a read-only property. The constructor throws
 * ArgumentNullException on null, so the property is never null once built.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class InstanceIdColumnViewModelInput
    {
        public Application.InstanceIdColumnDefinition ColumnDefinition { get; }

        public InstanceIdColumnViewModelInput(Application.InstanceIdColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
