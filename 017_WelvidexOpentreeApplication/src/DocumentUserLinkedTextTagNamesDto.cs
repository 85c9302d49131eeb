/*
 * Names of the linked-text tags for a user's forename, surname, initials, signature, email and
 * date, plus the date format.
 */
namespace Welvidex.Opentree.Application
{
    public class DocumentUserLinkedTextTagNamesDto
    {
        public string Forename { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Signature { get; set; }
        public string Email { get; set; }
        public string Date { get; set; }
        public string DateFormat { get; set; }
    }
}
