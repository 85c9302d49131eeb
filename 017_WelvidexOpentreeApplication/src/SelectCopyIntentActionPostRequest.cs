/*
 * Posts the single intent selection chosen for the copied document.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectCopyIntentActionPostRequest
    {      
        public SelectedCopyIntentDto SelectedIntent { get; set; }
    }
}
