/*
 * Settings for a request-review task: names, the review stage and reviewer status text,
 * linked-text tag sets for requester and reviewer, and the preferences and target stages on
 * approval or rejection.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class DocumentRequestReviewTaskDefinitionDetailDto : TaskDefinitionDetailDto
    {
        public DocumentPublishingPreferencesDto OnRequestPreferences { get; set; }
        public string RequestReviewName { get; set; }
        public string ReviewName { get; set; }
        public Guid ReviewStageId { get; set; }
        public string ReviewerTaskActionStatus { get; set; }
        /// <summary>
        /// Both tag-set lists start empty rather than null, unless a caller assigns null.
        /// </summary>
        public List<DocumentUserLinkedTextTagSetDto> RequesterLinkedTextTagSets { get; set; } = new List<DocumentUserLinkedTextTagSetDto>();
        public List<DocumentUserLinkedTextTagSetDto> ReviewerLinkedTextTagSets { get; set; } = new List<DocumentUserLinkedTextTagSetDto>();
        public DocumentPublishingPreferencesDto OnApprovalPreferences { get; set; }
        public Guid OnApprovalStageId { get; set; }
        public Guid OnRejectionStageId { get; set; }
    }
}
