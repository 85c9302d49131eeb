/*
 * Describes a context rename as an INotification, with fixed action text and a summary built from
 * both names.
 */
namespace Welvidex.Opentree.Application
{
    public class ContextRenamedNotification : INotification
    {
        public long ContextId { get; set; }
        public string NewName { get; set; }
        public string PreviousName { get; set; }
        public string Action => "Context Renamed";
        /// <summary>
        /// With PreviousName "Site A" and NewName "Site B" this yields "Site A changed to Site B";
        /// a null name concatenates as empty.
        /// </summary>
        public string Context => PreviousName + " changed to " + NewName;
        public string UserDisplayName { get; set; }
    }
}
