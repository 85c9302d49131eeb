/*
 * Tells the grid where to move focus, either in a direction or to a named file.
 */
using System;
using System.IO;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class GridItemFocusChangeMessage
    {
        public GridItemFocusDirection Direction { get; }
        public string Filename { get; } = string.Empty;

        public GridItemFocusChangeMessage(GridItemFocusDirection direction)
        {
            Direction = direction;
        }

        /// <summary>
        /// Keeps only the file-name part of the path; if it is blank or has no dot, e.g. a path
        /// ending in a separator, Direction becomes None.
        /// </summary>
        public GridItemFocusChangeMessage(string fullpath) : this(GridItemFocusDirection.Filename)
        {
            Filename = Path.GetFileName(fullpath);

            if (string.IsNullOrWhiteSpace(Filename) || !Filename.Contains('.'))
            {
                Direction = GridItemFocusDirection.None;
            }
        }
    }
}
