/*
 * Holds one side of a splitter pair: the ColumnDefinition, its child element, the configured
 * minimum and resize mode, and the last known panel width. Widths flow through SetColumnWidth,
 * which applies the resize mode's minimum rule and caps at PanelWidth, into SetWidth, which writes
 * in the unit of the column's original width. SetColumn must be called first, since the other
 * methods use Column and Element.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    public class  GridSplitterColumn
    {
        public ColumnDefinition Column { get; set; }

        public int ColumnIndex { get; set; }

        public GridLength DefaultWidth { get; private set; }

        public FrameworkElement Element { get; private set; }

        public HorizontalAlignment ElementAlignment { get; set; }

        public double MinWidth { get; set; }

        public double PanelWidth { get; set; }

        public GridSplitterResizeType SplitterResizeType { get; set; }

        public bool SplitterMoved { get; set; }

        public void SetDesiredPanelWidth(int width)
        {
            // A Star column with no positive desired width gets NaN. NaN passes through
            // SetColumnWidth unclamped and makes SetWidth leave the star width alone and set the
            // element width to NaN.
            PanelWidth = DefaultWidth.GridUnitType == GridUnitType.Star && width <= 0 ? double.NaN : width;
            SetColumnWidth(PanelWidth, true);
        }

        public void SetColumnWidth(double maxWidth, bool expand)
        {
            // Example with MinWidth 100. Under CollapsedAtMinWidth, a request of 80 becomes 100
            // when expanding; when not expanding it collapses to 0 and drops both minimums to 0.
            // StayOpenAtMinWidth always lifts it to 100. Ignore and any other value change
            // nothing.
            switch (SplitterResizeType)
            {
                case GridSplitterResizeType.CollapsedAtMinWidth:
                    if (maxWidth == 0 || maxWidth <= MinWidth)
                    {
                        maxWidth = expand ? MinWidth : 0;
                        Column.MinWidth = expand ? MinWidth : 0;
                        Element.MinWidth = Column.MinWidth;
                    }
                    break;
                case GridSplitterResizeType.StayOpenAtMinWidth:
                    if (maxWidth == 0 || maxWidth <= MinWidth)
                    {
                        maxWidth = MinWidth;
                        Column.MinWidth = MinWidth;
                        Element.MinWidth = Column.MinWidth;
                    }
                    break;
                case GridSplitterResizeType.Ignore:
                    return;
                default:
                    return;
            }

            // Clamped to zero and to PanelWidth: with PanelWidth 300, a request of 350 gives 300.
            var width = maxWidth < 0.00 ? 0.00 : maxWidth;
            width = width > PanelWidth ? PanelWidth : width;
            SetWidth(width);
        }

        public void SetWidth(double width)
        {
            // The unit of the original width decides how the value is written. For Star, the
            // number becomes a star weight and the element width is NaN, so the element stretches
            // to fill the column.
            switch (DefaultWidth.GridUnitType)
            {
                case GridUnitType.Pixel:
                    Column.Width = new GridLength(width, GridUnitType.Pixel);
                    Element.Width = width;
                    break;
                case GridUnitType.Auto:
                    Column.Width = new GridLength(width, GridUnitType.Auto);
                    Element.Width = width;
                    break;
                case GridUnitType.Star:
                    if (!double.IsNaN(width))
                    {
                        Column.Width = new GridLength(width, GridUnitType.Star);
                    }
                    Element.Width = double.NaN;
                    break;
            }
        }

        public void SetPanelWidth(double width)
        {
            // A width is taken only after a drag or while none is known, and never while the
            // element is under its minimum. SplitterMoved is then cleared, so later size changes
            // are ignored until the next drag.
            if (!SplitterMoved && PanelWidth > 0.00)
            {
                return;
            }
            if (Element.ActualWidth < MinWidth)
            {
                return;
            }

            PanelWidth = width;
            SetColumnWidth(width, true);
            SplitterMoved = false;
        }

        public void ShowPanel(Visibility visible)
        {
            if (visible == Visibility.Visible)
            {
                Column.MaxWidth = double.PositiveInfinity;
                Column.MinWidth = MinWidth;
                Column.Width = DefaultWidth;
                // Restores the original width and limits, falling back to the minimum when no
                // panel width is known.
                if (PanelWidth == 0.00)
                {
                    PanelWidth = MinWidth;
                }
                SetColumnWidth(PanelWidth, true);
            }
            else
            {
                // Hiding zeros the column's width and limits, and the element's width and minimum.
                Column.MaxWidth = 0.00;
                Column.MinWidth = 0.00;
                Column.Width = new GridLength(0.00);
                Element.Width = 0.00;
                Element.MinWidth = 0.00;
            }
        }

        public void SetColumn(int index, ColumnDefinition column, FrameworkElement element, HorizontalAlignment alignment)
        {
            if (column == null)
                throw new ArgumentNullException(nameof(column));

            ColumnIndex = index;
            Element = element ?? throw new ArgumentNullException(nameof(element));
            // The column, DefaultWidth and PanelWidth are all taken from the arguments.
            Column = column;
            // DefaultWidth keeps the column's initial unit for SetWidth and ShowPanel. PanelWidth
            // starts from an explicit element width, or else from the column's actual width.
            DefaultWidth = new GridLength(column.Width.Value, column.Width.GridUnitType);
            PanelWidth = double.IsNaN(element.Width) ? Column.ActualWidth : element.Width;
            Element.MinWidth = Column.MinWidth;
            ElementAlignment = alignment;
        }
    }
}
