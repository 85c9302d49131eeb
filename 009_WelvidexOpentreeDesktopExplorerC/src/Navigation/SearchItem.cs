/*
 * A search entry carries a condition, and SearchField adds the name of the field it targets.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public abstract class SearchItem
    {
        public SearchCondition Condition { get; set; }
    }

    public class SearchField : SearchItem
    {
        public string FieldName { get; set; }

    }
}
