/*
 * Groups that column definitions fall into: properties, keywords, workflow or history.
 */
namespace Welvidex.Opentree.Application
{
    public enum ColumnDefinitionGroupType
    {
        Properties,
        Keywords,
        Workflow,
        History
    }
}
