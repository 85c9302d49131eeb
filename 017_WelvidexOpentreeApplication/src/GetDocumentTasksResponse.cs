/*
 * A document's tasks, split into viable ones that could be started and active ones already
 * running.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class GetDocumentTasksResponse
    {
        public List<ViableTaskDto> ViableTasks { get; set; }

        public List<ActiveTaskDto> ActiveTasks { get; set; }
    }
}
