namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a table row subitem pertaining to a specific column.
    /// </summary>
    public class RowSubitemDto
    {
        /// <summary>
        ///     Holds the definition of the column for which the subitem cell was generated.
        /// </summary>
        public ColumnDefinition Column { get; set; }

        /// <summary>
        ///     Holds the row's entity's Id for persisted tree references.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        ///     Holds the subitem cell's value to display.
        /// </summary>
        public string Value { get; set; }
    }
}
