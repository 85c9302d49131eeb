/*
 * Carries the close callbacks and the data context that are handed to a popup when it opens.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    using System;
    using System.Resources;

    public class PopupOpenArgs
    {
        public PopupOpenArgs(Action closed, object dataContext)
        {
            Closed = closed;
            DataContext = dataContext;
        }

        public Action Closed { get; }

        /// <summary>
        /// Unlike Closed and DataContext, Closing can still be set after construction.
        /// </summary>
        public Action Closing { get; set; }

        public object DataContext { get; }
    }
}
