/*
 * Display model holding a creator id and name. The name may be null, and the internal constructor
 * limits creation to this assembly.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class RelativeUserCurrentViewModel : AbstractViewModel
    {
        public long CreatorId { get; }

        public string CreatorName { get; }

        internal RelativeUserCurrentViewModel(long creatorId, string creatorName)
        {
            CreatorId = creatorId;
            CreatorName = creatorName;
        }
    }
}
