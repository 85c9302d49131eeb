/*
 * Models panel widths and side-panel identity: SidePanelDto adds an identifier to the base width.
 * The identifier classes have no members, so a panel is distinguished only by the concrete type of
 * its identifier.
 */
namespace Welvidex.Opentree.Application;

public class ViewPanelDto
{
    public int DesiredWidth { get; set; }
}

public class SidePanelDto : ViewPanelDto
{
    public ISidePanelIdentifier RightPanelIdentifier { get; set; }
}

public class PreviewSidePanelIdentifier : ISidePanelIdentifier
{
}

public class TaskSidePanelIdentifier : ISidePanelIdentifier
{
}

public class HistorySidePanelIdentifier : ISidePanelIdentifier
{
}

public class KeywordsSidePanelIdentifier : ISidePanelIdentifier
{
}

public class DetailsSidePanelIdentifier : ISidePanelIdentifier
{
}

public class ColumnSidePanelIdentifier : ISidePanelIdentifier
{
}
