/*
 * Returns a folder's viable and active tasks; neither list has a default.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application 
{
	public class GetFolderTasksResponse
    {
        public List<ViableTaskDto> ViableTasks { get; set; }

        public List<ActiveTaskDto> ActiveTasks { get; set; }
	}
}
