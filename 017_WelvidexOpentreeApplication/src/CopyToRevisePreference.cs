/*
 * For one stage id, holds how the major and minor version numbers are revised; the copy-to task
 * detail keeps a list of these.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class CopyToRevisePreference
    {
        public Guid StageId { get; set; }
        public RevisionAction MajorVersionOperation { get; set; }
        public RevisionAction MinorVersionOperation { get; set; }
    }
}
