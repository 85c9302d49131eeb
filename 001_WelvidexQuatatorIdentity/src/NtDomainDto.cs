/*
 * Pairs an integer id with a name; both are plain settable properties.
 */
namespace Welvidex.Opentree.Identity
{
        public class NtDomainDto
        {
        public int Id { get; set; }
        public string Name { get; set; }
        }
}
