/*
 * Holds a creator id and name with the same shape as RelativeUserCurrentViewModel, but as a
 * distinct type. Only code in this assembly can construct it.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class RelativeUserOtherViewModel : AbstractViewModel
    {
        public long CreatorId { get; }

        public string CreatorName { get; }

        internal RelativeUserOtherViewModel(long creatorId, string creatorName)
        {
            CreatorId = creatorId;
            CreatorName = creatorName;
        }
    }
}
