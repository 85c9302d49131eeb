/*
 * Shows each value in a DataGrid column with a control chosen by the runtime type of the bound
 * property's current value: a UnitControl for double, int and long, a TextBox for string, and a
 * CheckBox for bool. GenerateElement creates and binds that control, and GenerateEditingElement
 * hands back the same instance from cell.Content instead of building a second one. Edits are
 * pushed to the source explicitly: unit controls on ValueChanged or Return, text boxes on
 * LostFocus or Return, check boxes on Click. Giving a unit control or text box keyboard focus
 * selects its row, and selecting or unselecting a cell recolors its control's text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace AlveRo.Gui
{
    public class BimPropertyDataGridColumn : DataGridBoundColumn
    {
        /// <summary>
        /// Reuses the control GenerateElement already put in the cell; if cell.Content is not of
        /// the expected type, the cast yields null and the cell gets no editing element.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(System.Windows.Controls.DataGridCell cell, object dataItem)
        {
            // Get the value type
            var type = GetPropertyType(dataItem);
            // Sanity check
            if (null == type)
                return null;

            // Create the according control
            if (    type == typeof(double) || type == typeof(int) ||
                    type == typeof(long))
                return cell.Content as UnitControl;
            if (type == typeof(string))
                return cell.Content as TextBox;
            if (type == typeof(bool))
                return cell.Content as CheckBox;

            // Any value type other than the five handled above gets no editing element.
            return null;
        }

        protected override FrameworkElement GenerateElement(System.Windows.Controls.DataGridCell cell, object dataItem)
        {
            // The return value
            FrameworkElement control = null;
            
            // Get the value type
            var type = GetPropertyType(dataItem);
            // Sanity check
            if (null == type)
                return null;

            // Create the according control
            if (type == typeof(double) || type == typeof(int) ||
                type == typeof(long))
            {
                var unitControl = new UnitControl();
                // A double becomes a length-unit control bound through SIValueProperty, while int
                // and long become an int-unit control bound through IntValueProperty;
                // UnitControlValueChanged relies on this same Type to pick which binding to
                // update.
                unitControl.Type = type == typeof(double) ? Welvidex.Bim.Tools.Managed.VisualUnitTypeCs.kVisualUnitTypeLength : Welvidex.Bim.Tools.Managed.VisualUnitTypeCs.kVisualUnitTypeInt;
                if (type == typeof(double))
                    unitControl.SetBinding(UnitControl.SIValueProperty, Binding);
                else
                    unitControl.SetBinding(UnitControl.IntValueProperty, Binding);

                unitControl.GotKeyboardFocus += ControlGotKeyboardFocus;
                unitControl.KeyUp += OnControlKeyUp;
                unitControl.Update();
                // Add value changed handler
                unitControl.ValueChanged += UnitControlValueChanged;
                control = unitControl;
            }
            else if (type == typeof(string))
            {
                var textControl = new TextBox();
                textControl.SetBinding(TextBox.TextProperty, Binding);
                textControl.GotKeyboardFocus += ControlGotKeyboardFocus;
                textControl.KeyUp += OnControlKeyUp;
                // The text is written back only when focus leaves the box or Return is pressed,
                // not on every keystroke.
                textControl.LostFocus += TextBoxValueChanged;
                control = textControl;
            }
            else if (type == typeof(bool))
            {
                var checkControl = new CheckBox();
                checkControl.SetBinding(ToggleButton.IsCheckedProperty, Binding);
                // Add value changed handler
                checkControl.Click += CheckBoxClick;
                control = checkControl;
            }
            // Set the control properties
            if (control != null && control is Control)
            {
                var converted = control as Control;
                converted.BorderThickness = new Thickness(0);
                converted.Background = cell.Background;
                converted.Foreground = cell.Foreground;
                converted.HorizontalAlignment = HorizontalAlignment.Stretch;
                converted.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                converted.VerticalAlignment = VerticalAlignment.Center;
            }
            // The cell is made unfocusable so focus goes to the embedded control; the selection
            // handlers are attached each time this method runs for a cell.
            cell.Focusable = false;
            cell.BorderThickness = new Thickness(0);
            cell.Selected += CellSelectedChanged;
            cell.Unselected += CellSelectedChanged;
            return control;
        }

        /// <summary>
        /// Reads the value rather than the declared property type. A null value, a missing public
        /// property, or a Binding that is not a plain Binding all give null, so no control is made.
        /// For example, an object-typed property holding 3.5 yields double.
        /// </summary>
        protected System.Type GetPropertyType(object sourceItem)
        {
            if (sourceItem == null)
                return null;

            var bind = Binding as Binding;
            var path = bind?.Path;
            var propertyName = path?.Path;

            var property = propertyName != null ? (sourceItem.GetType().GetProperty(propertyName)) : null;
            var value = property != null ? property.GetValue(sourceItem, null) : null;
            return value != null ? value.GetType() : null;
        }

        protected void CellSelectedChanged(object sender, RoutedEventArgs e)
        {
            var cell = sender as DataGridCell;

            if (cell == null)
                return;
            // Check control type
            var control = cell.Content as Control;
            // Selected cells show SteelBlue text and unselected cells show Black; content that is
            // not a Control is left unchanged.
            if (control != null)
                control.Foreground = cell.IsSelected? System.Windows.Media.Brushes.SteelBlue : System.Windows.Media.Brushes.Black;
        }

        /// <summary>
        /// Method called by binding.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void UnitControlValueChanged(object sender, RoutedEventArgs e)
        {
            // The steps run in a fixed order: TriggerBinding, then GetAndValidateSIValue, then
            // UpdateSource on the property that matches Type. kVisualUnitTypeInt updates
            // IntValueProperty and every other type updates SIValueProperty. OnControlKeyUp also
            // calls this method with null event args.
            var unitControl = sender as UnitControl;
            // Sanity check
            if (unitControl == null)
                return;

            // Write data
            unitControl.TriggerBinding();
            // Update source
            unitControl.GetAndValidateSIValue();
            // Update binding
            switch (unitControl.Type)
            {
                case Welvidex.Bim.Tools.Managed.VisualUnitTypeCs.kVisualUnitTypeInt:
                    if (unitControl.GetBindingExpression(UnitControl.IntValueProperty) != null)
                        unitControl.GetBindingExpression(UnitControl.IntValueProperty).UpdateSource();
                    break;
                default:
                    if (unitControl.GetBindingExpression(UnitControl.SIValueProperty) != null)
                        unitControl.GetBindingExpression(UnitControl.SIValueProperty).UpdateSource();
                    break;
            }
        }

        /// <summary>
        /// Shared by LostFocus and the Return key, so the text is committed both when leaving the
        /// box and when pressing Return.
        /// </summary>
        protected virtual void TextBoxValueChanged(object sender, RoutedEventArgs e)
        {
            var textControl = sender as TextBox;
            // Sanity check
            if (textControl == null)
                return;

            // Update binding
            if (textControl.GetBindingExpression(TextBox.TextProperty) != null)
                textControl.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        private void OnControlKeyUp(object sender, KeyEventArgs e)
        {
            // Return commits the value without moving focus. The event args are passed as null,
            // which neither handler reads.
            if (e.Key == Key.Return)
            {
                if (sender is UnitControl)
                    UnitControlValueChanged(sender, null);
                else if (sender is TextBox)
                    TextBoxValueChanged(sender, null);
            }
        }

        protected virtual void ControlGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Walks up through logical and visual parents until it finds a DataGridRow. Check
            // boxes never get this handler, so focusing one does not select its row.
            DataGridRow rowToSelect = (sender as DependencyObject).TryFindParent<DataGridRow>();
            if (rowToSelect != null)
                rowToSelect.IsSelected = true;
        }

        /// <summary>
        /// A click pushes IsChecked to the source immediately, so check boxes have no separate
        /// commit step.
        /// </summary>
        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            var checkControl = sender as CheckBox;
            // Sanity check
            if (checkControl == null)
                return;

            // Update binding
            if (checkControl.GetBindingExpression(ToggleButton.IsCheckedProperty) != null)
                checkControl.GetBindingExpression(ToggleButton.IsCheckedProperty).UpdateSource();
        }
    }
}
