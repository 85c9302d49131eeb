namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Welvidex.Opentree.Desktop.Common;

    #region Interface(s)

    /// <summary>
    /// IPathCriteriaContainerViewModel
    /// </summary>
    public interface IPathCriteriaContainerViewModel : ICriteriaContainerViewModel
    {
        /// <summary>
        /// Gets the criteria path value.
        /// </summary>
        IFolderCriteriaItemViewModel FolderPathCriteria { get; }
    }
    #endregion
}
