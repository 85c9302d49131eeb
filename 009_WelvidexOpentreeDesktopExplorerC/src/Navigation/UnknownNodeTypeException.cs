using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Thrown for a tree node, or a node the server sends, of a kind the navigation tree does not
    /// know.
    /// </summary>
    [Serializable]
    public class UnknownNodeTypeException : Exception
    {
        public UnknownNodeTypeException() : base(string.Empty)
        {
        }
    }

    /// <summary>
    /// Thrown when the navigation has no history for its current page.
    /// </summary>
    [Serializable]
    public class UnknownHistoryTypeException : Exception
    {
        public UnknownHistoryTypeException() : base(string.Empty)
        {
        }
    }
}
