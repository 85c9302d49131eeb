/*
 * Two payload-free messages. NavigationViewModel switches to the folder page on the hide message.
 */
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class HideSearchCriteriaPanelMessage
    {

    }

    public class ClearSearchCriteriaPanelMessage
    {
    }
}
