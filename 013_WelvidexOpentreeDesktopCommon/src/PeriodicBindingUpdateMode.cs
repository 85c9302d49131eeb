namespace Welvidex.Opentree.Desktop.Common
{
    public enum PeriodicBindingUpdateMode
    {
        UpdateTarget,
        UpdateSource
    }
}
