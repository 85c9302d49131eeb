namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Holds a set of statistics pertaining to a navigation state.
    /// </summary>
    public class NavigationStatisticsDto
    {
        /// <summary>
        ///     Holds a count of the total number of instances in the system.
        /// </summary>
        public int InstanceCount { get; set; }

        /// <summary>
        ///     Holds a count of the total number of folders in the entire system.
        /// </summary>
        public int FolderCount { get; set; }

        /// <summary>
        ///     Holds a count of the total number of sets in the entire system.
        /// </summary>
        public int SetCount { get; set; }

        /// <summary>
        ///     Holds a count of the total number of documents in the entire system.
        /// </summary>
        public int DocumentCount { get; set; }
    }
}
