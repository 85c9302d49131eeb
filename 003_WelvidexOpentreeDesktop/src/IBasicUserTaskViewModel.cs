namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The basic user task.
    /// </summary>
    public interface IBasicUserTaskViewModel : IUserTaskViewModel
    {
    }
}
