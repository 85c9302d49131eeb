namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    #region Interface(s)

    /// <summary>
    /// IPathCriteriaViewModel.
    /// </summary>
    public interface IPathCriteriaViewModel : ICriteriaViewModel
    {
        /// <summary>
        /// Gets the criteria path value.
        /// </summary>
        IPathCriteriaContainerViewModel PathCriteriaContainer { get; }

        /// <summary>
        /// Resets.
        /// </summary>
        CriteriaDto Reset();
    }
    #endregion
}
