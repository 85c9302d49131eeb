/*
 * Holds one settable Name string and no other members or logic.
 */
namespace Welvidex.Opentree.Application
{
    public class ContextAlreadyExistsFault
    {
        public string Name { get; set; }
    }
}
