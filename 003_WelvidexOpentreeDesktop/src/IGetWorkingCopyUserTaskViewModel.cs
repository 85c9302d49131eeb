namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The get working copy user task.
    /// </summary>
    public interface IGetWorkingCopyUserTaskViewModel : IUserTaskViewModel
    {
    }
}
