namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents fault information for when a set name is already in use 
    /// (explicitly not named `SetNameAlreadyInUseFault` as to not overlap with `SetAlreadyExists` due to client exception handling)
    /// </summary>
    public class SetNameInUseFault
    {
    }
}
