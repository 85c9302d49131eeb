/*
 * Contract for anything that carries a settable list of history comments.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public interface ICommentHistoryEvent
    {
        List<HistoryComment> Comments { get; set; }
    }
}
