// Stand-in for Xceed.Wpf.DataGrid (DataGridVirtualizingCollectionViewSource and its query events),
// which no registry serves here: only the members that the parts call, on WPF's own
// CollectionViewSource. Rows are asked for a page at a time through QueryItemCount and QueryItems;
// a row not yet delivered shows as an EmptyDataItem.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    public class QueryItemCountEventArgs : EventArgs
    {
        public int Count { get; set; }
    }

    public class QueryItemsEventArgs : EventArgs
    {
        internal QueryItemsEventArgs(AsyncQueryInfo asyncQueryInfo)
        {
            AsyncQueryInfo = asyncQueryInfo;
        }

        public AsyncQueryInfo AsyncQueryInfo { get; }
    }

    /// <summary>
    /// One page asked for: EndQuery hands its rows back, from StartIndex on.
    /// </summary>
    public class AsyncQueryInfo
    {
        private readonly Action<object[]> _endQuery;

        internal AsyncQueryInfo(int startIndex, int requestedItemCount, Action<object[]> endQuery)
        {
            StartIndex = startIndex;
            RequestedItemCount = requestedItemCount;
            _endQuery = endQuery;
        }

        public int StartIndex { get; }

        public int RequestedItemCount { get; }

        public void EndQuery(object[] items) => _endQuery(items);
    }

    /// <summary>
    /// Stands for a row whose page has not arrived yet.
    /// </summary>
    public sealed class EmptyDataItem
    {
    }

    public abstract class DataGridVirtualizingCollectionViewSourceBase : CollectionViewSource
    {
        /// <summary>
        /// Once a row is read that far into its page (as a share of the page size, counted from
        /// its end), the next page is asked for too.
        /// </summary>
        public static readonly DependencyProperty PreemptivePageQueryRatioProperty = DependencyProperty.Register(
            nameof(PreemptivePageQueryRatio), typeof(double), typeof(DataGridVirtualizingCollectionViewSourceBase),
            new PropertyMetadata(0.25d));

        protected DataGridVirtualizingCollectionViewSourceBase()
        {
            Source = new VirtualRowList(this);
        }

        public event EventHandler<QueryItemCountEventArgs> QueryItemCount;

        public event EventHandler<QueryItemsEventArgs> QueryItems;

        public int PageSize { get; set; } = 100;

        public bool AutoCreateItemProperties { get; set; } = true;

        public double PreemptivePageQueryRatio
        {
            get => (double)GetValue(PreemptivePageQueryRatioProperty);
            set => SetValue(PreemptivePageQueryRatioProperty, value);
        }

        internal int RaiseQueryItemCount()
        {
            var args = new QueryItemCountEventArgs();
            QueryItemCount?.Invoke(this, args);
            return args.Count;
        }

        internal void RaiseQueryItems(AsyncQueryInfo info) => QueryItems?.Invoke(this, new QueryItemsEventArgs(info));
    }

    public class DataGridVirtualizingCollectionViewSource : DataGridVirtualizingCollectionViewSourceBase
    {
    }

    /// <summary>
    /// The rows as a list: Count asks for the count once, reading a row asks for its page once,
    /// and rows that arrive replace their placeholders. Refreshing its view forgets all of it.
    /// </summary>
    internal sealed class VirtualRowList : IList, INotifyCollectionChanged, ICollectionViewFactory
    {
        private readonly DataGridVirtualizingCollectionViewSourceBase _source;
        private readonly Dictionary<int, object> _rows = new Dictionary<int, object>();
        private readonly HashSet<int> _requestedPages = new HashSet<int>();
        private int _count = -1;
        private int _generation;

        public VirtualRowList(DataGridVirtualizingCollectionViewSourceBase source)
        {
            _source = source;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count => _count >= 0 ? _count : _count = Math.Max(0, _source.RaiseQueryItemCount());

        public object this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException(nameof(index));

                var pageSize = Math.Max(1, _source.PageSize);
                RequestPage(index / pageSize, pageSize);
                if (index % pageSize >= pageSize * (1 - _source.PreemptivePageQueryRatio))
                    RequestPage(index / pageSize + 1, pageSize);

                if (!_rows.TryGetValue(index, out var row))
                    _rows[index] = row = new EmptyDataItem();
                return row;
            }
            set => throw new NotSupportedException();
        }

        public ICollectionView CreateView() => new VirtualRowView(this);

        internal void Forget()
        {
            _generation++;
            _rows.Clear();
            _requestedPages.Clear();
            _count = -1;
        }

        private void RequestPage(int page, int pageSize)
        {
            var start = page * pageSize;
            if (start >= Count || !_requestedPages.Add(page))
                return;

            var generation = _generation;
            _source.RaiseQueryItems(new AsyncQueryInfo(start, Math.Min(pageSize, Count - start),
                items => Deliver(generation, start, items)));
        }

        /// <summary>
        /// Rows of a query made before the last refresh are dropped.
        /// </summary>
        private void Deliver(int generation, int start, object[] items)
        {
            if (generation != _generation || items == null)
                return;

            for (var i = 0; i < items.Length && start + i < Count; i++)
            {
                var index = start + i;
                _rows.TryGetValue(index, out var old);
                _rows[index] = items[i];
                if (old != null)
                    CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Replace, items[i], old, index));
            }
        }

        public int IndexOf(object value) => _rows.Where(r => Equals(r.Value, value)).Select(r => r.Key).DefaultIfEmpty(-1).First();

        public bool Contains(object value) => IndexOf(value) >= 0;

        public IEnumerator GetEnumerator()
        {
            for (var i = 0; i < Count; i++)
                yield return this[i];
        }

        public void CopyTo(Array array, int index)
        {
            for (var i = 0; i < Count; i++)
                array.SetValue(this[i], index + i);
        }

        public bool IsFixedSize => true;
        public bool IsReadOnly => true;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public int Add(object value) => throw new NotSupportedException();
        public void Clear() => throw new NotSupportedException();
        public void Insert(int index, object value) => throw new NotSupportedException();
        public void Remove(object value) => throw new NotSupportedException();
        public void RemoveAt(int index) => throw new NotSupportedException();
    }

    /// <summary>
    /// A list view over the rows whose Refresh first forgets the rows and the count, so they are
    /// asked for again.
    /// </summary>
    internal sealed class VirtualRowView : ListCollectionView
    {
        private readonly VirtualRowList _rows;

        public VirtualRowView(VirtualRowList rows) : base(rows)
        {
            _rows = rows;
        }

        protected override void RefreshOverride()
        {
            _rows?.Forget();
            base.RefreshOverride();
        }
    }
}
