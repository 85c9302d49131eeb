/*
 * Two messages that carry the ribbon tab just selected or deselected; each constructor rejects a
 * null tab with ArgumentNullException.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop
{
    public class TabSelectedMessage
    {
        public IRibbonTabViewModel Tab { get; }

        public TabSelectedMessage(IRibbonTabViewModel tab)
        {
            Tab = tab ?? throw new ArgumentNullException(nameof(tab));
        }
    }

    public class TabDeselectedMessage
    {
        public IRibbonTabViewModel Tab { get; }

        public TabDeselectedMessage(IRibbonTabViewModel tab)
        {
            Tab = tab ?? throw new ArgumentNullException(nameof(tab));
        }
    }
}
