namespace Welvidex.Opentree.Desktop.Common
{
    internal enum WaitingState
    {
        Closed,
        Open
    }
}
