using Welvidex.Opentree.Desktop.Common;
using Newtonsoft.Json;
using Serilog;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.DataGrid;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    using ICommand = System.Windows.Input.ICommand;
    /// <summary>
    /// Implementation of a UserControl that exposes the data source, columns, commands and selection of a grid view.
    /// </summary>
    public class GridViewControl : UserControl
    {
        #region Public Properties

        /// <summary>
        /// Defaults to null, so item images appear only after the owner supplies an image list.
        /// </summary>
        public static readonly DependencyProperty ImageListProperty =
            DependencyProperty.Register("ImageList", typeof(ISystemImageList), typeof(GridViewControl), new PropertyMetadata(null));
        /// <summary>
        /// Gets or sets the image list used to display image of items.
        /// </summary>
        public ISystemImageList ImageList
        {
            get => (ISystemImageList)GetValue(ImageListProperty);
            set => SetValue(ImageListProperty, value);
        }

        /// <summary>
        /// Typed as ILoadData rather than IEnumerable, so the grid pulls items through the loader
        /// callbacks instead of reading a collection.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(ILoadData), typeof(GridViewControl), new PropertyMetadata(null));
        /// <summary>
        /// Gets or sets an object used to lazy load data.
        /// </summary>
        public ILoadData ItemsSource
        {
            get => (ILoadData)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Defaults to null; no column list exists until one is bound.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty =
            DependencyProperty.Register("Columns", typeof(IList<IColumnViewModel>), typeof(GridViewControl), new PropertyMetadata(null));
        /// <summary>
        /// Gets or sets the list of columns to use.
        /// </summary>
        public IList<IColumnViewModel> Columns
        {
            get => (IList<IColumnViewModel>)GetValue(ColumnsProperty);
            set => SetValue(ColumnsProperty, value);
        }

        /// <summary>
        /// All three command properties default to null, so an event with no bound command has no
        /// command to run.
        /// </summary>
        public static readonly DependencyProperty DoubleClickCommandProperty =
        DependencyProperty.Register("DoubleClickCommand", typeof(ICommand), typeof(GridViewControl), new PropertyMetadata(null));
        /// <summary>
        /// Gets or sets the command used to execute the default action.
        /// </summary>
        public ICommand DoubleClickCommand
        {
            get => (ICommand)GetValue(DoubleClickCommandProperty);
            set => SetValue(DoubleClickCommandProperty, value);
        }

        public static readonly DependencyProperty SelectionChangedCommandProperty =
            DependencyProperty.Register("SelectionChangedCommand", typeof(ICommand), typeof(GridViewControl), new PropertyMetadata(null));
        /// <summary>
        /// Gets or sets the command used to update the preview area.
        /// </summary>
        public ICommand SelectionChangedCommand
        {
            get => (ICommand)GetValue(SelectionChangedCommandProperty);
            set => SetValue(SelectionChangedCommandProperty, value);
        }

        public static readonly DependencyProperty HeaderMovedCommandProperty =
           DependencyProperty.Register("HeaderMovedCommand", typeof(ICommand), typeof(GridViewControl), new PropertyMetadata(null));
        /// <summary>
        /// Gets or sets the command used to save changes.
        /// </summary>
        public ICommand HeaderMovedCommand
        {
            get => (ICommand)GetValue(HeaderMovedCommandProperty);
            set => SetValue(HeaderMovedCommandProperty, value);
        }

        /// <summary>
        /// Binds two-way by default, so a plain binding also writes the grid's selection back to
        /// the caller; the default of 0 points at the first row even before data loads.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(GridViewControl), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Gets or sets the selected index.
        /// </summary>
        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        /// <summary>
        /// Also binds two-way by default, so the caller's list is replaced or updated without
        /// Mode=TwoWay; it starts as null, so consumers must allow for no list.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IList), typeof(GridViewControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Gets or sets the selected items. This is a dependency property.
        /// </summary>
        public IList SelectedItems
        {
            get => (IList)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Points the default style key at this type, so the visual tree comes from a theme style
        /// keyed to GridViewControl; without a matching style the control renders nothing.
        /// </summary>
        static GridViewControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewControl), new FrameworkPropertyMetadata(typeof(GridViewControl)));
        }

        #endregion
    }
}
