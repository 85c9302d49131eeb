/*
 * Wraps a ComboBox so it edits one numeric quantity stored in SI units but shown in the GUI unit
 * chosen by Type. Item 0 is an editable UnitControl and item 1 is a collapsed ComboBoxItem that
 * mirrors the current value. Any further items are preset values whose Tag holds the SI number.
 * Choosing an item runs OnSelectionChanged, which pushes the value into the editor, copies its
 * text into item 1, selects item 1 and raises ValueChanged. That event calls TriggerBinding, which
 * writes SIValueProperty, whose callback reselects through SetSIValue. Internal reselections
 * detach OnSelectionChanged first so they do not loop.
 */
using Welvidex.Bim.Tools.Managed;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System;

namespace AlveRo.Gui
{
    /// <summary>
    /// Generic <b>ComboUnitControl</b> class for just a combo
    /// binding units.
    /// </summary>
    [Description("Combo Unit Control")]
    public class ComboUnitControl : ComboBox
    {
        /// <summary>
        /// Created on first use and held in a static field, so every instance of the control shares
        /// one unit manager.
        /// </summary>
        protected static UnitManagerCs UnitManager
        {
            get
            {
                if (unitManager == null)
                    unitManager = UnitManagerCs.GetGuiUnitManager();
                return unitManager;
            }
        }

        /// <summary>
        /// The editor placed at Items[0] by the constructor; GetSIValueFromItem, SetSIValue, Update
        /// and the selection handler use this field directly rather than looking it up in Items.
        /// </summary>
        UnitControl unitControl = null;
        protected static UnitManagerCs unitManager = null;

        /// <summary>
        /// Set by OnSelectionChanged when the chosen item's text matches previousSelected, and only
        /// read within that same call.
        /// </summary>
        bool alreadyChanged = false;
        /// <summary>
        /// Text last mirrored into item 1, so OnSelectionChanged can tell a re-pick of the same
        /// value from a real change; SetSIValue updates it only when an existing item matches.
        /// </summary>
        string previousSelected = null;

        /// <summary>
        /// Public property of SIValue.
        /// Returns the SI value of this object.
        /// </summary>
        public double SIValue
        {
            // Reads the selected item rather than SIValueProperty, so it reflects the editor's
            // current text even before TriggerBinding copies it into the dependency property.
            get { return GetSIValue(); }
            // Goes through SetSIValue, not SetValue, so this setter changes the selection but does
            // not store into SIValueProperty.
            set { SetSIValue(value); }
        }

        /// <summary>
        /// Public property of Minimum value that a
        /// ComboUnitControl can have in its editable mode
        /// double type.
        /// </summary>
        public double EditableMinValue
        {
            get { return (double)GetValue(EditableMinValueProperty); }
            set { SetValue(EditableMinValueProperty, value); }
        }

        /// <summary>
        /// Public property of Maximum value that a
        /// ComboUnitControl can have in its editable mode
        /// double type.
        /// </summary>
        public double EditableMaxValue
        {
            get { return (double)GetValue(EditableMaxValueProperty); }
            set { SetValue(EditableMaxValueProperty, value); }
        }

        /// <summary>
        /// Flag that decides if the custom added combo item on change gets
        /// to write the Text value in SI value field as is or to pass it by
        /// the UnitManager. 
        /// </summary>
        public bool AllowTextSIValue
        {
            get { return (bool)GetValue(AllowTextSIValueProperty); }
            set { SetValue(AllowTextSIValueProperty, value); }
        }

        /// <summary>
        /// Registered under the name "Type" to match the CLR property; its callback re-enters the
        /// Type setter so the editor's unit type follows changes made by bindings or styles.
        /// </summary>
        public static readonly DependencyProperty VisualUnitTypeCsProperty = 
            DependencyProperty.Register("Type", typeof(VisualUnitTypeCs), typeof(ComboUnitControl),
            new FrameworkPropertyMetadata(VisualUnitTypeCs.kVisualUnitTypeNone, OnComboControlTypeChanged));

        /// <summary>
        /// The default of true matches the constructor, which always adds the editor and the mirror
        /// item.
        /// </summary>
        public static readonly DependencyProperty EditableProperty =
            DependencyProperty.Register("Editable", typeof(bool), typeof(ComboUnitControl),
            new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnComboControlEditableChanged)));

        /// <summary>
        /// Defaults to positive infinity; a new value reaching this property from a binding is
        /// applied by the change callback through SetSIValue.
        /// </summary>
        public static readonly DependencyProperty SIValueProperty =
            DependencyProperty.Register("SIValue", typeof(double), typeof(ComboUnitControl),
            new FrameworkPropertyMetadata(double.PositiveInfinity, new PropertyChangedCallback(OnComboControlSIValueChanged)));

        public static readonly DependencyProperty AllowTextSIValueProperty =
            DependencyProperty.Register("AllowTextSIValue", typeof(bool), typeof(ComboUnitControl),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnComboControlAllowTextSIValueChanged)));

        /// <summary>
        /// Public property for setting the minimum value a
        /// ComboUnitControl can have.
        /// - if property is not set, it will default to 
        /// Double minValue().
        /// </summary>
        public static readonly DependencyProperty EditableMinValueProperty =
            DependencyProperty.Register("EditableMinValue", typeof(double), typeof(ComboUnitControl),
            new FrameworkPropertyMetadata(Double.MinValue, new PropertyChangedCallback(OnEditableMinValueChanged)));

        /// <summary>
        /// Public property for setting the maximum value a
        /// ComboUnitControl can have.
        /// - if property is not set, it will default to 
        /// Double maxValue().
        /// </summary>
        public static readonly DependencyProperty EditableMaxValueProperty =
            DependencyProperty.Register("EditableMaxValue", typeof(double), typeof(ComboUnitControl),
            new FrameworkPropertyMetadata(Double.MaxValue, new PropertyChangedCallback(OnEditableMaxValueChanged)));

        /// <summary>
        /// We use the 'Register' method to register our new event and its handler.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComboUnitControl));

        /// <summary>
        ///  Simple event setter and getter.
        /// </summary>
        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public ComboUnitControl()
            : base()
        {
            // At this point Type, EditableMinValue and EditableMaxValue still hold their
            // registered defaults, so later changes reach the editor through the property
            // callbacks.
            unitControl = new UnitControl();
            unitControl.Type = Type;
            unitControl.Min = EditableMinValue;
            unitControl.Max = EditableMaxValue;
            Items.Add(unitControl);
            // Item 1 must stay at index 1, because SetSIValue and OnSelectionChanged write the
            // displayed value into Items[1], and ClearItems keeps the first two items when
            // Editable. It is collapsed so it never shows in the drop-down but can still be the
            // selected item shown in the closed combo.
            ComboBoxItem comboItem = new ComboBoxItem();
            comboItem.Visibility = Visibility.Collapsed;
            comboItem.Content = unitControl.Text;
            Items.Add(comboItem);
            this.unitControl.ValueChanged += new RoutedEventHandler(OnUnitControlValueChanged);
            this.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
            this.GotFocus += new RoutedEventHandler(OnGotFocus);
            this.Loaded += new RoutedEventHandler(OnLoaded);
            this.KeyUp += new System.Windows.Input.KeyEventHandler(OnKeyUp);
            // Handling its own ValueChanged makes every raise also call TriggerBinding, so
            // SIValueProperty follows each user change.
            ValueChanged += new RoutedEventHandler(OnValueChanged);
        }

        /// <summary>
        /// Editable property.  Gets/Sets the editable field of the UnitControl
        /// </summary>
        [Bindable(true)]
        public bool Editable
        {
            get { return (bool)GetValue(EditableProperty); }
            set
            {
                // A changed value is stored and the method returns; the property callback then
                // calls this setter again with the now-equal value, and that second call reaches
                // the removal branch below.
                if (value != Editable)
                {
                    SetValue(EditableProperty, value);
                    return;
                }
                // Turning editing off removes Items[0] twice, which drops the editor and then the
                // mirror item, leaving only preset items.
                if (!value)
                {
                    Items.Remove(Items.GetItemAt(0));
                    Items.Remove(Items.GetItemAt(0));
                }
            }
        }

        /// <summary>
        /// Used for the register of the Editable Dependency property.
        /// </summary>
        private static void OnComboControlEditableChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ComboUnitControl comboControl = dependencyObject as ComboUnitControl;
            comboControl.Editable = (bool)eventArgs.NewValue;
        }

        /// <summary>
        /// Used for the register of the SIValue Dependency property.
        /// </summary>
        private static void OnComboControlSIValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ComboUnitControl comboControl = dependencyObject as ComboUnitControl;
            comboControl.SetSIValue((double)eventArgs.NewValue);
        }

        /// <summary>
        /// Used for the register of the AllowTextSIValue Dependency property.
        /// </summary>
        private static void OnComboControlAllowTextSIValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ComboUnitControl comboControl = dependencyObject as ComboUnitControl;
            comboControl.SetValue(AllowTextSIValueProperty, (bool)eventArgs.NewValue);
        }

        /// <summary>
        /// Used for the register of the EditableMinValue Dependency property.
        /// </summary>
        private static void OnEditableMinValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ComboUnitControl comboControl = dependencyObject as ComboUnitControl;
            // Only when editing is on is the new minimum copied to the first UnitControl found in
            // Items; with Editable false the editor is no longer in Items.
            if (comboControl.Editable)
                foreach (object obj in comboControl.Items)
                {
                    UnitControl unitControl;
                    if ((unitControl = obj as UnitControl) != null)
                    {
                        unitControl.Min = comboControl.EditableMinValue;
                        break;
                    }
                }
        }

        /// <summary>
        /// Used for the register of the EditableMaxValue Dependency property.
        /// </summary>
        private static void OnEditableMaxValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ComboUnitControl comboControl = dependencyObject as ComboUnitControl;
            // Same as the minimum: the first UnitControl in Items receives the new maximum only
            // while editing is on.
            if (comboControl.Editable)
                foreach (object obj in comboControl.Items)
                {
                    UnitControl unitControl;
                    if ((unitControl = obj as UnitControl) != null)
                    {
                        unitControl.Max = comboControl.EditableMaxValue;
                        break;
                    }
                }
        }

        /// <summary>
        /// Type property.
        /// </summary>
        [Bindable(true)]
        public VisualUnitTypeCs Type
        {
            get { return (VisualUnitTypeCs)GetValue(VisualUnitTypeCsProperty); }
            set
            {
                // The property callback calls this setter again with the same value; that second
                // SetValue stores no change, so the recursion stops there.
                SetValue(VisualUnitTypeCsProperty, value);
                if (Editable)
                    unitControl.Type = value;
            }
        }

        private static void OnComboControlTypeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ComboUnitControl comboControl = dependencyObject as ComboUnitControl;
            comboControl.Type = (VisualUnitTypeCs)eventArgs.NewValue;
        }

        /// <summary>
        /// Helper function to raise a ValueChanged event.
        /// </summary>
        private void RaiseValueChangedEvent()
        {
            // Create a RoutedEventArgs instance.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(ComboUnitControl.ValueChangedEvent);
            // Raise the event, which will bubble up through the element tree.
            RaiseEvent(routedEventArgs);
        }

        /// <summary>
        /// Gets the SIValue of the currently selected item.
        /// </summary>
        /// <returns>SIValue</returns>
        public double GetSIValue()
        {
            return GetSIValueFromItem(this.SelectedItem);
        }

        /// <summary>
        /// Gets the SIValue of the given item.
        /// </summary>
        /// <returns>SIValue</returns>
        public double GetSIValueFromItem(object item)
        {
            // With no item and no selection the result is NaN, which SetSIValue and
            // OnSelectionChanged display as variance text.
            if (item == null && SelectedIndex == -1)
                return Double.NaN;
            // Any UnitControl item reads from the field editor, not from the item passed in, and
            // the editor validates its own text.
            if (item is UnitControl)
                return unitControl.GetAndValidateSIValue();
            else if (item != null && Items.Contains(item) && (item as ComboBoxItem) != null && (item as ComboBoxItem).Content != null)
            {
                double value = 0;
                VisualUnitCs unit = UnitManager.GetVisualUnit(Type);
                ComboBoxItem comboItem = item as ComboBoxItem;
                // A numeric Tag wins over the text, so preset items keep their exact SI number.
                // For example, an item added with AddItem(0.25) returns 0.25 even if its text was
                // rounded. A string Tag set by Update falls through to parsing the Content.
                if(comboItem.Tag != null && (comboItem.Tag is double))
                {
                    value = (double)comboItem.Tag;
                }
                else
                {
                    unit.GetSIFromString(comboItem.Content.ToString(), ref value);
                }
                return value;
            }
            else return 0;
        }

        /// <summary>
        /// Sets the SIValue to the currently selected item. 
        /// </summary>
        /// <param name="newSIValue">New SI Value.</param>
        public void SetSIValue(double newSIValue)
        {
            // A non-editable combo can only select an existing item: the first one whose parsed
            // content lies within 1e-9 of the new value. If none matches, the selection is left as
            // it was.
            VisualUnitCs unit = UnitManager.GetVisualUnit(Type);
            if (!Editable)
            {
                foreach (object obj in Items)
                {
                    double value = 0;
                    if (!(obj is ComboBoxItem))
                    {
                        continue;
                    }
                    unit.GetSIFromString((obj as ComboBoxItem).Content as string, ref value);
                    if (Math.Abs(value - newSIValue) < 1e-9)
                    {
                        // Detaching the handler keeps this programmatic selection from raising
                        // ValueChanged, which would call TriggerBinding and re-enter this method
                        // through the SIValue callback.
                        SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
                        SelectedItem = obj;
                        SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
                        return;
                    }
                }
            }
            else
            {
                // Editable combos compare with exact equality, and the loop also visits item 1, so
                // setting the value already shown just reselects it.
                foreach (object obj in Items)
                {
                    double value = 0;
                    if (!(obj is ComboBoxItem))
                    {
                        continue;
                    }
                    // Text containing "*" that does not parse is skipped when the new value is 0,
                    // since value starts at 0 and would otherwise match.
                    if (!unit.GetSIFromString((obj as ComboBoxItem).Content as string, ref value) && ((obj as ComboBoxItem).Content as string).Contains("*") && newSIValue == 0)
                    {
                        continue;
                    }
                    else
                    {
                        if ((obj as ComboBoxItem).Content != null && value == newSIValue)
                        {
                            SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
                            SelectedItem = obj;
                            previousSelected = (obj as ComboBoxItem).Content as string;
                            unitControl.SetSIValue(newSIValue);
                            SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
                            return;
                        }
                    }
                }
                // No existing item matched, so the value is written into the mirror item at index
                // 1, formatted in the current unit.
                ComboBoxItem comboItem = this.Items[1] as ComboBoxItem;
                comboItem.Content = unit.GetStringFromSI(newSIValue);
                // NaN shows the editor's variance text built from the unit's scale name and
                // precision, and int.MinValue on an integer type shows "*". The Tag keeps the raw
                // SI number in every case.
                if (Double.IsNaN(newSIValue))
                {
                    string scale = string.Empty;
                    unit.GetScaleName(ref scale);
                    comboItem.Content = unitControl.GenerateVarianceText(scale, unit.GetPrecision());
                }
                else if (Type == VisualUnitTypeCs.kVisualUnitTypeInt && newSIValue == int.MinValue)
                    comboItem.Content = "*";
                comboItem.Tag = newSIValue;
                unitControl.SetSIValue(newSIValue);
                SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
                SelectedItem = comboItem;
                SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
            }
        }

        /// <summary>
        /// Update the Combo to update all the strings/displayed values.
        /// </summary>
        public void Update()
        {
            // Skipped in the designer, so the unit manager is not queried there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            // Items to drop are collected and removed after the loop, because removing from Items
            // while enumerating it would break the enumeration.
            List<ComboBoxItem> objectsToRemove = new List<ComboBoxItem>();
            foreach (object obj in Items)
            {
                if (obj is UnitControl)
                    unitControl.Update();
                else
                {
                    String itemText = null;
                    VisualUnitCs visualUnit = UnitManager.GetVisualUnit(Type);
                    double value = 0;
                    VisualUnitCs noneVisualUnit = UnitManager.GetVisualUnit(VisualUnitTypeCs.kVisualUnitTypeNone);
                    // Untagged items hold text set in XAML or code. Text that parses in the
                    // current unit just gains a numeric Tag. Text that parses only with the
                    // unitless unit is reformatted in the current unit. Text that parses in
                    // neither is removed, unless AllowTextSIValue keeps it with the text itself as
                    // Tag.
                    if ((obj as ComboBoxItem).Tag == null)
                    {
                        itemText = (obj as ComboBoxItem).Content as string;
                        if (itemText == null)
                        {
                            continue;
                        }
                        else if (!visualUnit.GetSIFromString(itemText, ref value) && itemText != "")
                        {
                            if (noneVisualUnit.GetSIFromString(itemText, ref value))
                                (obj as ComboBoxItem).Content = visualUnit.GetStringFromSI(value);
                            else
                            {
                                if(!AllowTextSIValue)
                                    objectsToRemove.Add(obj as ComboBoxItem);
                                else
                                {
                                    (obj as ComboBoxItem).Content = itemText;
                                    (obj as ComboBoxItem).Tag = itemText;
                                }
                                continue;
                            }
                        }
                        (obj as ComboBoxItem).Tag = value;
                    }
                    else
                    {
                        // Tagged items are redrawn from their SI number, so a unit change shows up
                        // after Update; the NaN and int.MinValue cases match SetSIValue. A string
                        // Tag from the AllowTextSIValue path fails the double cast, and its text
                        // is shown unchanged.
                        try
                        {
                            double SIValue = (double)(obj as ComboBoxItem).Tag;

                            if (Double.IsNaN(SIValue))
                            {
                                string scale = string.Empty;
                                visualUnit.GetScaleName(ref scale);
                                (obj as ComboBoxItem).Content = unitControl.GenerateVarianceText(scale, visualUnit.GetPrecision());
                            }
                            else if (SIValue == int.MinValue && Type == VisualUnitTypeCs.kVisualUnitTypeInt)
                                (obj as ComboBoxItem).Content = "*";
                            else
                                (obj as ComboBoxItem).Content = visualUnit.GetStringFromSI(SIValue);

                        }
                        catch (InvalidCastException)
                        {
                            (obj as ComboBoxItem).Content = (obj as ComboBoxItem).Tag;
                        }
                    }
                }
            }
            foreach (ComboBoxItem item in objectsToRemove)
                Items.Remove(item);
        }


        /// <summary>
        /// Adds a new item to the combo by its corresponding SI value.
        /// </summary>
        /// <param name="SI">SI value to be added.</param>
        public void AddItem(double SI)
        {
            // The numeric Tag lets GetSIValueFromItem return the exact value and lets Update
            // reformat the text when units change.
            ComboBoxItem item = new ComboBoxItem();
            item.Content = UnitManager.GetVisualUnit(Type).GetStringFromSI(SI);
            item.Tag = SI;
            Items.Add(item);
        }

        /// <summary>
        /// Removes an item from the combo by its value.
        /// </summary>
        /// <param name="value">The item to be removed.</param>
        public void RemoveItem(double value)
        {
            // Items are matched by their formatted text in the current unit. Two SI values that
            // format to the same text both match, and the last match in the list is the one
            // removed.
            string strValue = UnitManager.GetVisualUnit(Type).GetStringFromSI(value);
            ComboBoxItem objectToRemove = new ComboBoxItem();
            foreach (object obj in Items)
            {
                if (!(obj is ComboBoxItem))
                    continue;
                ComboBoxItem comboObj = obj as ComboBoxItem;
                // Content equal to the editor's text is excluded, which keeps the mirror item at
                // index 1 when it shows that same value.
                if (comboObj.Content != null && (comboObj.Content as string) != unitControl.Text && comboObj.Content.Equals(strValue))
                {
                    // If the matching item is selected, selection first moves to the editor; this
                    // assignment does not detach OnSelectionChanged, so it runs a normal selection
                    // change.
                    if (SelectedItem is ComboBoxItem && object.Equals((SelectedItem as ComboBoxItem).Content, strValue))
                    {
                        SelectedItem = unitControl;
                        objectToRemove = comboObj;
                    }
                    else
                        objectToRemove = comboObj;
                }
            }
            Items.Remove(objectToRemove);
        }

        /// <summary>
        /// Clears the items in the combo, except for
        /// the editable one.
        /// </summary>
        public void ClearItems()
        {
            // Detaching the handler keeps the removals and the reselection of index 0 from raising
            // ValueChanged.
            SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
            int startIndex = 0;
            if (Editable)
                startIndex = 2;
            // The index is not advanced because each removal shifts the next item into position i;
            // starting at 2 keeps the editor and the mirror item when Editable.
            for (int i = startIndex; i < Items.Count; )
                Items.Remove(Items[i]);
            SelectedIndex = 0;
            SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
        }

        /// <summary>
        /// Determines whether the value has been modified.
        /// </summary>
        /// <returns>TRUE is changed, otherwise FALSE.</returns>
        public bool HasChanged()
        {
            // Only the editor's own change tracking is consulted.
            return unitControl.HasChanged();
        }

        /// <summary>
        /// This method triggers the Value field.
        /// </summary>
        public void TriggerBinding()
        {
            // Writing SIValueProperty updates any binding on SIValue. If the value differs, its
            // callback calls SetSIValue, which reselects quietly without raising ValueChanged
            // again.
            double value = GetSIValue();
            SetValue(SIValueProperty, value);
        }

        /// <summary>
        /// Event listener for UnitControl ValueChanged event.
        /// </summary>
        private void OnUnitControlValueChanged(object sender, RoutedEventArgs e)
        {
            // Typing in the editor selects index 0. Unless index 0 was already selected, this runs
            // OnSelectionChanged, which mirrors the editor text into item 1; the event is then
            // raised once more here.
            SelectedIndex = 0;
            RaiseValueChangedEvent();
        }

        /// <summary>
        /// Event listener for ValueChanged event on the ComboUnitControl.
        /// </summary>
        private void OnValueChanged(object sender, RoutedEventArgs e)
        {
            TriggerBinding();
        }

        /// <summary>
        /// Event listener for Loaded event.
        /// </summary>
        private void OnLoaded(object sender, EventArgs e)
        {
            // Formatting waits for Loaded so items added in XAML are parsed against the current
            // unit; the raise then pushes the initial value into SIValueProperty.
            Update();
            RaiseValueChangedEvent();
        }

        /// <summary>
        /// Event listener for SelectionChanged event.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nothing happens for a cleared selection or when editing is off; a non-editable combo
            // keeps the picked item selected and raises no ValueChanged.
            if (SelectedIndex == -1)
                return;
            if (!Editable)
                return;
            string itemText = null;
            // Only an exact ComboBoxItem supplies text; choosing the editor leaves itemText null.
            if (SelectedItem.GetType() == typeof(ComboBoxItem))
                itemText = (SelectedItem as ComboBoxItem).Content as string;
            // Equal texts count as already chosen only when at least one side is non-null. For
            // example, picking a preset whose text equals the value already mirrored into item 1
            // just selects item 1 again silently, without raising ValueChanged.
            alreadyChanged = string.Compare(itemText, previousSelected) == 0 && (itemText != null || previousSelected != null);
            if (alreadyChanged)
            {
                SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
                this.SelectedItem = this.Items[1];
                SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
            }
            else
            {
                // The source is either a temporary item carrying the editor's text (index 0) or
                // the chosen ComboBoxItem itself; any other kind of item ends the handler.
                ComboBoxItem item = new ComboBoxItem();
                if (SelectedIndex == 0)
                    item.Content = unitControl.Text;
                else
                    item = Items.GetItemAt(SelectedIndex) as ComboBoxItem;
                if (item == null) return;
                if (item.Content == null)
                    item.Content = unitControl.Text;
                double val = 0;
                bool isText = false;
                // A numeric Tag is used as is; otherwise the text is parsed in the current unit.
                // If both fail and AllowTextSIValue is set, the item is treated as plain text and
                // the editor is not updated.
                if(item.Tag != null && item.Tag is double)
                {
                    val = (double)item.Tag;
                    unitControl.SetSIValue(val);
                }
                else if (UnitManager.GetVisualUnit(Type).GetSIFromString(item.Content.ToString(), ref val))
                    unitControl.SetSIValue(val);
                else if (AllowTextSIValue)
                    isText = true;
                // Item 1 receives the displayed form: the raw text, variance text for NaN, "*" for
                // int.MinValue on an integer type, or else the editor's freshly formatted text.
                ComboBoxItem editable = this.Items[1] as ComboBoxItem;
                VisualUnitCs unit = UnitManager.GetVisualUnit(Type);
                if (isText)
                    editable.Content = item.Content;
                else if(Double.IsNaN(val))
                {
                    string scale = string.Empty;
                    unit.GetScaleName(ref scale);
                    editable.Content = unitControl.GenerateVarianceText(scale, unit.GetPrecision());
                }
                else if (val == int.MinValue && Type == VisualUnitTypeCs.kVisualUnitTypeInt)
                    editable.Content = "*";
                else
                    editable.Content = unitControl.Text;
                // The Tag mirrors the choice so GetSIValueFromItem on item 1 gives the same
                // number. For example, picking a preset tagged 0.5 leaves item 1 with Tag 0.5, and
                // SIValue becomes 0.5 after ValueChanged.
                editable.Tag = isText ? item.Content : (object)val;
                SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
                this.SelectedItem = editable;
                SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
                // Read after the reselection so it records item 1's text, which the next selection
                // change compares against.
                previousSelected = ((ComboBoxItem)SelectedItem).Content as string;
                RaiseValueChangedEvent();
            }
        }

        /// <summary>
        /// Event listener for GotFocus event.
        /// </summary>
        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Focus is forwarded to the editor so typing goes straight into it once the combo is
            // focused.
            unitControl.Focus();
        }

        /// <summary>
        /// Event listener for KeyUp event.
        /// </summary>
        private void OnKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape is marked handled on key up so it does not bubble further to parent elements.
            if (e.Key == System.Windows.Input.Key.Escape)
                e.Handled = true;
        }
    }

}
