namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Holds authorisation data for a requested navigation.
    /// </summary>
    public class NavigationAuthorisationDto
    {
        /// <summary>
        ///     Indicates whether the user is authorised to create new folders in the requested location.
        /// </summary>
        public bool CreateNewFolder { get; set; }

        /// <summary>
        ///     Indicates whether the user is authorised to create new sets in the requested location.
        /// </summary>
        public bool CreateNewSet { get; set; }
    }
}
