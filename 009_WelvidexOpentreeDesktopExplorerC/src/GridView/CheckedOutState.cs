/*
 * Checkout states that a document row's CheckedStatus can take; CheckedIn is the default zero
 * value.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  public enum CheckedOutState
  {
    CheckedIn,
    CheckedOutToMe,
    CheckedOutToSomeoneElse,
    CheckedOutToMeRemote,
  }
}
