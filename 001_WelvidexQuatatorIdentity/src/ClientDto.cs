namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// An authorised client as GetAuthorisedClientsResponse lists it; the program reads none of its
    /// details.
    /// </summary>
    public class ClientDto
    {
    }
}
