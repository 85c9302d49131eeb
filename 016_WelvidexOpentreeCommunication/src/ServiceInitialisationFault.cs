namespace Welvidex.Opentree.Communication
{
    /// <summary>
    /// Has no members, so this fault carries no detail beyond the fact that initialisation failed.
    /// </summary>
    public class ServiceInitialisationFault
    {
        /// <summary>
        /// Initializes an ServiceInitialisationFault.
        /// </summary>
        public ServiceInitialisationFault()
        {
        }
    }
}
