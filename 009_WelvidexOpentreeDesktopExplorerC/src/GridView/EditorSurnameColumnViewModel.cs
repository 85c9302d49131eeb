/*
 * Supplies a grid column whose cells are simple text cell values kept on each row. The constructor
 * takes its width from the editor surname definition carried by the input object. ConvertImpl
 * receives a wrapped row and returns that row's text cell for this column, creating it through the
 * aggregate service and storing it on the row on first use. The header name is always empty.
 */
using System;
using System.Globalization;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [IocType(IocTypeScope.SingleInstance, Resolve = IocTypeResolve.AutoResolve)]
    internal class EditorSurnameColumnViewModel : AbstractColumnViewModel, IEditorSurnameColumnViewModel
    {
        /// <summary>
        /// Exposed as the base ColumnDefinition type, although the input holds the more specific
        /// editor surname definition.
        /// </summary>
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        public string DisplayName => string.Empty;


        public EditorSurnameColumnViewModel(
            IEditorSurnameColumnViewModelAggregateService ioc,
            EditorSurnameColumnViewModelInput input)

        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
        }

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws InvalidCastException if the bound value is any other type.
            var wrapper = (DataWrapper<IRowItemViewModel>) value;
            // Looks up an existing text cell whose column is this exact column instance.
            var cell = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (cell == null)
            {
                cell = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Storing the new cell on the row lets the next conversion of the same row find
                // and return it rather than build a second one.
                wrapper.Data.CellValue.Add(cell);
            }
            return cell;
        }

        private readonly IEditorSurnameColumnViewModelAggregateService _ioc;
        private readonly EditorSurnameColumnViewModelInput _input;
    }
}
