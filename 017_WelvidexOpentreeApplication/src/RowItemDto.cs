using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents all values pertaining to a single table row.
    /// </summary>
    public class RowItemDto
    {
        /// <summary>
        ///     The row item's Id.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        ///     The values for each column, containing the subitem cells.
        /// </summary>
        public List<RowSubitemDto> Subitems { get; set; } = new List<RowSubitemDto>();
    }
}
