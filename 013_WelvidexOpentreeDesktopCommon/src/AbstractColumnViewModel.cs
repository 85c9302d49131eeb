/*
 * Base for column view models that also act as the value converter for their own column, because
 * DataGrid binds each cell to the whole row item and passes it through Convert. Convert returns
 * null for null items and for placeholder items whose text contains "EmptyDataItem". It hands
 * every other item to the abstract ConvertImpl that derived columns implement. Width, sort order
 * and the resize, reorder and sort flags raise property-change notifications when set, and
 * conversion works in one direction only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop.Common
{
    public abstract class AbstractColumnViewModel : AbstractViewModel, IColumnViewModel, IValueConverter
    {
        /// <summary>
        /// Resizing, reordering and sorting start enabled; Width starts at 0 and SortOrder at its
        /// default value.
        /// </summary>
        private bool _sortable = true;
        private bool _canResize = true;
        private bool _canReorder = true;
        private int _width;
        private SortOrder _sortOrder;

        protected AbstractColumnViewModel()
        { }

        public DispatcherPriority DispatcherPriority { get; set; }

        public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                // DataGrid writes the displayed column width back through this setter when the
                // user resizes or moves the column.
                _width = value;
                OnPropertyChanged("Width");
            }
        }

        public SortOrder SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                _sortOrder = value;
                OnPropertyChanged("SortOrder");
            }
        }

        public bool CanResize
        {
            get
            {
                return _canResize;
            }
            set
            {
                _canResize = value;
                OnPropertyChanged("CanResize");
            }
        }

        public bool CanReorder
        {
            get
            {
                return _canReorder;
            }
            set
            {
                _canReorder = value;
                OnPropertyChanged("CanReorder");
            }
        }

        public bool Sortable
        {
            get
            {
                return _sortable;
            }
            set
            {
                _sortable = value;
                OnPropertyChanged("Sortable");
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // An item whose ToString contains this marker is treated like null, so placeholder
            // rows never reach ConvertImpl.
            if (value.ToString().Contains("EmptyDataItem"))
            {
                return null;
            }
            return ConvertImpl(value, targetType, parameter, culture);
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way conversion is supported; any call to convert back throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Receives the row item itself, since DataGrid binds with path ".", and is called only for
        /// items that are neither null nor placeholders.
        /// </summary>
        public abstract object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
