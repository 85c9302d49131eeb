using System.Collections.Generic;

namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// A securable type with the types above and below it in the hierarchy.
    /// </summary>
    public class SecurableType
    {
        public string Type { get; set; }
        public List<string> Ascendants { get; set; } = new List<string>();
        public List<string> Descendants { get; set; } = new List<string>();
    }
}
