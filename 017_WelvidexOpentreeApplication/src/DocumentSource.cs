namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Template is the first member (0).
    /// </summary>
    public enum DocumentSource
    {
        Template,
        Architecture
    }
}
