/*
 * Exposes one shared static instance whose Cluster method returns the fixed path "/Cluster".
 */
namespace Welvidex.Opentree.Cluster.Element
{
    public static class WellKnownServiceNames
    {
        public static ExtensibleWKSN WKSN { get; } = new ExtensibleWKSN();
    }

    public class ExtensibleWKSN
    {
        public string Cluster() => "/Cluster";
    }
}
