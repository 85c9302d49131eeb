/*
 * Revise-task settings: the target stage, the publishing preferences and, for each numbering
 * system id, how the major and minor versions change.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class VersionPreference
    {
        public long NumberingSystemId { get; set; }
        public RevisionAction MajorVersionOperation { get; set; }
        public RevisionAction MinorVersionOperation { get; set; }
    }

    public class DocumentReviseTaskDefinitionDetailDto : TaskDefinitionDetailDto
    {
        public Guid ReviseToStageId { get; set; }
        public DocumentPublishingPreferencesDto OnRevisePreferences { get; set; }
        /// <summary>
        /// This list has no initialiser, so it stays null until assigned.
        /// </summary>
        public List<VersionPreference> VersionPreferences { get; set; }
    }
}
