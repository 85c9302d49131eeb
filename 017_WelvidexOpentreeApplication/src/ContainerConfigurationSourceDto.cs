namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// The source a container configuration came from; order matters if stored as an int.
    /// </summary>
    public enum ContainerConfigurationSourceDto
    {
        UserObject, UserDefault, SystemObject, SystemDefault,

        /// <summary>
        /// A configuration the user creates from the client is the user's own object.
        /// </summary>
        Custom = UserObject
    }
}
