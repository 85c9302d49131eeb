/*
 * Input carrying the new description text for a drawer type.
 */
namespace Welvidex.Opentree.Application
{
    public class EditDrawerTypeDescriptionRequest
    {
        public string Description { get; set; }
    }
}
