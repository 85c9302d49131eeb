namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents criteria container for Or criteria
    /// </summary>
    public class OrCriteriaContainerDto : CriteriaContainerDto
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OrCriteriaContainerDto"/> class
        /// </summary>
        public OrCriteriaContainerDto()
        {
            // Or containers start hidden, while every other container type keeps the default of
            // visible.
            this.VisibleByDefault = false;
        }

        #endregion
    }
}
