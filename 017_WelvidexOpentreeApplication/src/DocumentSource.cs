namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Template is the only member here.
    /// </summary>
    public enum DocumentSource
    {
        Template
    }
}
