// Stand-in for Xceed.Wpf.DataGrid (ColumnBase, Column, ColumnCollection, ColumnWidth,
// DataGridBindingInfo), which no registry serves here: only the members that the parts call. Each
// column is a WPF GridViewColumn of the grid's GridView, its cells templated content.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    public struct ColumnWidth
    {
        public ColumnWidth(double value)
        {
            Value = value;
        }

        public double Value { get; }

        public static implicit operator ColumnWidth(double value) => new ColumnWidth(value);

        public static explicit operator double(ColumnWidth width) => width.Value;
    }

    /// <summary>
    /// How a column's cells bind to their row.
    /// </summary>
    public class DataGridBindingInfo
    {
        public PropertyPath Path { get; set; }

        public IValueConverter Converter { get; set; }
    }

    /// <summary>
    /// A column: its width stays between MinWidth and MaxWidth, and a change of width or position,
    /// by code or by the user, is reported through PropertyChanged.
    /// </summary>
    public abstract class ColumnBase : INotifyPropertyChanged
    {
        private double _minWidth;
        private double _maxWidth = double.PositiveInfinity;
        private int _visiblePosition;

        protected ColumnBase()
        {
            ((INotifyPropertyChanged)GridViewColumn).PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(GridViewColumn.Width))
                {
                    ClampWidth();
                    OnPropertyChanged(nameof(Width));
                }
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal GridViewColumn GridViewColumn { get; } = new GridViewColumn();

        public object Title
        {
            get => GridViewColumn.Header;
            set => GridViewColumn.Header = value;
        }

        public string FieldName { get; set; }

        public bool AllowSort { get; set; } = true;

        public ColumnWidth Width
        {
            get => GridViewColumn.Width;
            set => GridViewColumn.Width = value.Value;
        }

        public double MinWidth
        {
            get => _minWidth;
            set
            {
                _minWidth = value;
                ClampWidth();
            }
        }

        public double MaxWidth
        {
            get => _maxWidth;
            set
            {
                _maxWidth = value;
                ClampWidth();
            }
        }

        public int VisiblePosition
        {
            get => _visiblePosition;
            internal set
            {
                if (_visiblePosition == value)
                    return;
                _visiblePosition = value;
                OnPropertyChanged(nameof(VisiblePosition));
            }
        }

        private void ClampWidth()
        {
            var width = Math.Min(Math.Max(GridViewColumn.Width, MinWidth), MaxWidth);
            if (!double.IsNaN(width) && width != GridViewColumn.Width)
                GridViewColumn.Width = width;
        }

        private void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// A column whose cells present what DisplayMemberBindingInfo makes of their row as templated
    /// content, so the templates in scope of the grid decide how each value looks.
    /// </summary>
    public class Column : ColumnBase
    {
        private DataGridBindingInfo _displayMemberBindingInfo;

        public DataGridBindingInfo DisplayMemberBindingInfo
        {
            get => _displayMemberBindingInfo;
            set
            {
                _displayMemberBindingInfo = value;
                GridViewColumn.CellTemplate = null;
                if (value == null)
                    return;

                var content = new FrameworkElementFactory(typeof(ContentPresenter));
                content.SetBinding(ContentPresenter.ContentProperty, new Binding { Path = value.Path, Converter = value.Converter });
                GridViewColumn.CellTemplate = new DataTemplate { VisualTree = content };
            }
        }
    }

    /// <summary>
    /// The grid's columns, kept in step with its GridView; a column's VisiblePosition is its place
    /// there, which the user changes by dragging its header.
    /// </summary>
    public class ColumnCollection : ObservableCollection<ColumnBase>
    {
        private readonly GridViewColumnCollection _gridViewColumns;

        internal ColumnCollection(GridViewColumnCollection gridViewColumns)
        {
            _gridViewColumns = gridViewColumns;
            _gridViewColumns.CollectionChanged += (s, e) =>
            {
                foreach (var column in this)
                    column.VisiblePosition = _gridViewColumns.IndexOf(column.GridViewColumn);
            };
        }

        protected override void InsertItem(int index, ColumnBase item)
        {
            base.InsertItem(index, item);
            _gridViewColumns.Add(item.GridViewColumn);
        }

        protected override void RemoveItem(int index)
        {
            var column = this[index];
            base.RemoveItem(index);
            _gridViewColumns.Remove(column.GridViewColumn);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _gridViewColumns.Clear();
        }
    }
}
