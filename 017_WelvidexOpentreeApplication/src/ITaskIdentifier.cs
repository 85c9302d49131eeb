/*
 * Describes a task type: whether it is advertised, which tasks may run concurrently with it, and
 * the right it needs.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public interface ITaskIdentifier
    {
        bool Advertise { get; }
        List<ITaskIdentifier> GetConcurrentTaskWhitelist();
        string RequiredRight { get; }
    }
}
