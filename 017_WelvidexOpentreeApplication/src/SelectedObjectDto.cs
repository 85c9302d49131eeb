namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a selected object with an additional instance Id to accommodate cross-instance selections.
    /// </summary>
    public class SelectedObjectDto
    {
        /// <summary>
        ///     Holds the Id of the instance related to the selected object.
        /// </summary>
        public long InstanceId { get; set; }

        /// <summary>
        ///     Holds the Id of the selected object.
        /// </summary>
        public long SelectedObjectId { get; set; }
    }
}
