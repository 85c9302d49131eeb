using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Represents user column properties.
    /// </summary>
    internal class CreatorColumnViewModelInput
    {
        /// <summary>
        /// Gets column definition.
        /// </summary>
        public CreatorColumnDefinition ColumnDefinition { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreatorColumnViewModelInput"/> class.
        /// </summary>
        /// <param name="columnDefinition">Column definition.</param>
        public CreatorColumnViewModelInput(CreatorColumnDefinition columnDefinition)
        {
            // The definition is required, and a null value throws here.
            ColumnDefinition = columnDefinition ?? throw new System.ArgumentNullException(nameof(columnDefinition));
        }
    }
}
