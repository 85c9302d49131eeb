namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Ribbon group of a document's set membership.
    /// </summary>
    public interface ISetMembershipRibbonGroupViewModel : IRibbonGroupViewModel
    {
    }
}
