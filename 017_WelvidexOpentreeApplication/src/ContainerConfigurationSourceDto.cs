namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// The source a container configuration came from; order matters if stored as an int.
    /// </summary>
    public enum ContainerConfigurationSourceDto
    {
        UserObject, UserDefault, SystemObject, SystemDefault
    }
}
