namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The title of a wizard page: main title, subtitle and status.
    /// </summary>
    public interface IPageTitleViewModel : IViewModel
    {
        IMessageStatus Status { get; set; }

        string MainTitle { get; set; }

        string SubTitle { get; set; }
    }
}
