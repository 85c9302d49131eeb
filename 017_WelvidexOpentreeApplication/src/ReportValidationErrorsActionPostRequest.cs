/*
 * Empty request body posted for the report validation errors action.
 */
namespace Welvidex.Opentree.Application
{
    public class ReportValidationErrorsActionPostRequest
    {
        
    }
}
