/*
 * One search value, with a display caption and its XML element.
 */
using System.Xml.Linq;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class SearchValue
    {
        public string Value { get; set; }
        public string Caption { get; set; }

        public XElement ValueElement { get; set; }
    }
}
