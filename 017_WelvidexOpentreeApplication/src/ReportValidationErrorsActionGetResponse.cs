/*
 * Returns validation errors as untyped objects; the list starts empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class ReportValidationErrorsActionGetResponse
    {
        public List<object> Errors { get; set; } = new List<object>();
    }
}
