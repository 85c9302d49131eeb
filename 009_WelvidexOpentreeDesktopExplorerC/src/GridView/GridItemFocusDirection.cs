/*
 * Ways grid item focus can move; None is the default zero value.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  public enum GridItemFocusDirection
  {
    None,
    Next,
    Previous,
    GotoFirst,
    GotoLast,
    Filename
  }
}
