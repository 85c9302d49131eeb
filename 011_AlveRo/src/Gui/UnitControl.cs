using Welvidex.Bim.Tools.Managed;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlveRo.Gui
{
    /// <summary>
    /// TextBox that holds a value in SI units and shows it in the format of the visual unit chosen
    /// by Type; the last accepted value and text are kept so invalid input can be rolled back.
    /// </summary>
    [Description("Unit Control")]
    public class UnitControl : TextBox
    {
        protected VisualUnitCs visualUnitCs;

        #region Constructor

        public UnitControl()
        {
            InitVisualUnit();

            // This will lead to the TextBox style being applied, but Code-behind overrides certain Style props
            SetResourceReference(StyleProperty, typeof(TextBox));

            VerticalContentAlignment = VerticalAlignment.Center;

            // validate new Value
            LostFocus += new RoutedEventHandler(LostFocusEventHandler);
            GotFocus += new RoutedEventHandler(GotFocusEventHandler);
            PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(PreviewMouseLeftButtonDownEventHandler);
            KeyUp += OnKeyUp;
        }

        #endregion

        #region Unit Type Public Property
        /// <summary>
        /// Property used to determine the visual unit type of the control
        /// </summary>
        public VisualUnitTypeCs Type {
            get { return (VisualUnitTypeCs)GetValue(VisualUnitTypeCsProperty); }
            set { SetValue(VisualUnitTypeCsProperty, value); }
        }

        /// <summary>
        /// Triggered OnPropertyChanged for the Type property.
        /// Will reload the visual unit matching the new type
        /// </summary>
        /// <param name="dependencyObject">Reference to the dependency object that has triggered this method</param>
        /// <param name="eventArgs">Complete description for what has triggered this method</param>
        private static void OnControlTypeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            UnitControl unitControl = dependencyObject as UnitControl;
            if (!(unitControl is null))
                unitControl.InitVisualUnit();
        }
        #endregion

        #region Unit Type Dependency Property

        /// <summary>
        /// Define the visual unit type.
        /// When this property is changed the OnControlTypeChanged is triggered, at which point the InitVisualUnit
        /// is called and the matching visual unit is used
        /// </summary>
        public static readonly DependencyProperty VisualUnitTypeCsProperty =
            DependencyProperty.Register("Type", typeof(VisualUnitTypeCs), typeof(UnitControl),
            new FrameworkPropertyMetadata(VisualUnitTypeCs.kVisualUnitTypeChainage, OnControlTypeChanged));
        #endregion

        #region ValueChanged Event

        // Create a custom routed event 
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
        "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UnitControl));

        // Provide CLR accessors for the event 
        public event RoutedEventHandler ValueChanged {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        // This method raises the ValueChanged event 
        private void RaiseValueChangedEvent() {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UnitControl.ValueChangedEvent);
            RaiseEvent(newEventArgs);
        }

        #endregion

        #region SIValue

        public static readonly DependencyProperty SIValueProperty =
            DependencyProperty.Register("SIValue", typeof(double), typeof(UnitControl),
            new FrameworkPropertyMetadata(0.0, OnSIValueChanged));

        public static readonly DependencyProperty SIValueAllowSelfChangeProperty =
            DependencyProperty.Register("SIValueAllowSelfChange", typeof(bool), typeof(UnitControl),
            new FrameworkPropertyMetadata(false, null));
        /// <summary>
        /// This CLR property is not backed by SIValueProperty; reading it does not return the bound
        /// value.
        /// </summary>
        public double SIValue {
            get; set;
        }
        private static void OnSIValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            UnitControl unitControl = dependencyObject as UnitControl;
            // Skips the echo when TriggerBinding itself writes the property, unless
            // SIValueAllowSelfChange asks for the text to be reformatted from the written value as
            // well.
            if (unitControl is null || (!unitControl.SIValueAllowSelfChange && unitControl.isDuringSetValue))
                return;

            unitControl.SetSIValue((double)eventArgs.NewValue);
        }
        public bool SIValueAllowSelfChange {
            get { return (bool)GetValue(SIValueAllowSelfChangeProperty); }
            set { SetValue(SIValueAllowSelfChangeProperty, value); }
        }

        #endregion

        #region IntValue 

        public static readonly DependencyProperty IntValueProperty =
            DependencyProperty.Register("IntValue", typeof(int), typeof(UnitControl),
            new FrameworkPropertyMetadata(0, OnIntValueChanged));

        /// <summary>
        /// Like SIValue, this is not backed by IntValueProperty.
        /// </summary>
        public int IntValue {
            get; set;
        }
        private static void OnIntValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            UnitControl unitControl = dependencyObject as UnitControl;
            if (unitControl is null || (!unitControl.SIValueAllowSelfChange && unitControl.isDuringSetValue))
                return;

            unitControl.SetInt((int)eventArgs.NewValue);
        }
        #endregion

        #region Protected SIValue

        protected double valueSI = 0.0;
        protected double valueVisualisation = 0.0;
        protected string textImperial = "";
        protected int precision = 0;

        protected double lastValidSIValue = 0.0;
        protected string lastValidText = "";
        protected double lastValidTypedValue = 0.0;
        protected string lastValidTypedText = "";

        /// <summary>
        /// Set only around the SetValue calls in TriggerBinding so the property-changed callbacks
        /// can tell a write from the control apart from one coming from a binding.
        /// </summary>
        protected bool isDuringSetValue = false;

        #endregion

        /// <summary>
        /// When the text was edited, push it through validation and out to the bindings; otherwise
        /// just restore the last accepted text.
        /// </summary>
        protected virtual void LostFocusEventHandler(object sender, RoutedEventArgs e)
        {
            //During this method it can be modified
            if (HasChanged()) {
                TriggerBinding();
                RaiseValueChangedEvent();
            } else
                GetAndValidateSIValue();
        }

        /// <summary>
        /// Replaces every "." or "," with the culture's decimal separator so either key works; the
        /// caret is restored because assigning Text moves it.
        /// </summary>
        private void OnKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            //check decimal separator, was the user able to type the wrong one?
            System.String decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (!String.IsNullOrEmpty(Text) &&
                (Text.Contains(".") && decimalSeparator.Equals(",") ||
                Text.Contains(",") && decimalSeparator.Equals("."))) {

                int position = this.SelectionStart;
                //there is a wrong decimal separator, replace it and set selection start index
                if (decimalSeparator.Equals("."))
                    this.Text = this.Text.Replace(",", decimalSeparator);
                else if (decimalSeparator.Equals(","))
                    this.Text = this.Text.Replace(".", decimalSeparator);
                this.SelectionStart = position;
            }
        }

        #region Public API

        /// <summary>
        /// Will be notified from App side using Bindings that
        /// the control is updated(by user) and it need to send out the SIValue
        /// Will NOT change the internal state of this element
        /// </summary>
        public double GetSIValue()
        {
            double newSIValue = 0;
            if (!visualUnitCs.GetSIFromString(Text, ref newSIValue)) {
                // use last values, we could not validate the user inserted valued
                return lastValidSIValue;
            }

            return newSIValue;
        }

        /// <summary>
        /// Will be notified from App side using Bindings that
        /// SIValue need to be changed to the new one
        /// This function will change the internal state of the current control
        /// and will update the GUI to reflect the new state
        /// </summary>
        public double GetAndValidateSIValue()
        {
            //Get scale name for indent
            string scaleName = "";
            visualUnitCs.GetScaleName(ref scaleName);
            visualUnitCs.GetPrecision(ref precision);
            UnitFormatCs unitFormat = visualUnitCs.Format();


            scaleName = scaleName.Length > 0 ? " " + scaleName : "";
            //if the user has not modified the Text... then we can just restore the onces we have
            if (TextNotModified()) {
                Text = lastValidText;
                lastValidTypedValue = lastValidSIValue;
                return lastValidSIValue;
            }

            //Is imperial or decimal?
            if (visualUnitCs.RealUnitType() == UnitTypeCs.kUnitTypeDistance) {
                valueVisualisation = 0.0;
                textImperial = "";
                UnitFormatCs inputUnitFormat = UnitFormatCs.eDecimal;
                if (!visualUnitCs.ParseWhichEverFormat(Text, precision, ref valueSI, ref valueVisualisation, ref textImperial, ref inputUnitFormat))
                    return lastValidSIValue;//leave things as they are..
                // if user has imputed svalue out of the min/max threshold use those thresholds
                valueSI = Math.Max(this.Min, valueSI);
                valueSI = Math.Min(this.Max, valueSI);
                // we should convert velues to the visualisation format
                switch (unitFormat) {
                    case UnitFormatCs.eDecimal:
                        visualUnitCs.SI2Decimal(valueSI, precision, ref lastValidTypedText);
                        break;
                    case UnitFormatCs.eImperialEngineering:
                        visualUnitCs.SI2ImperialEngineering(valueSI, precision, ref lastValidTypedText);
                        break;
                    case UnitFormatCs.eImperialArchitectural:
                        visualUnitCs.SI2ImperialArchitectural(valueSI, precision, ref lastValidTypedText);
                        break;
                    case UnitFormatCs.eFractionalInches:
                        visualUnitCs.SI2FractionalInches(valueSI, precision, ref lastValidTypedText);
                        break;
                    // An unknown format keeps the previous value and text untouched.
                    default:
                        // should not happen..not a valid imperial!
                        return lastValidSIValue;
                }
                lastValidSIValue = valueSI;
                lastValidText = lastValidTypedText;
            } else {
                if (!visualUnitCs.ParseDecimal(Text, ref valueSI, ref valueVisualisation))
                    return lastValidSIValue;//leave things as they are..
                // if user has imputed svalue out of the min/max threshold use those thresholds
                valueSI = Math.Max(this.Min, valueSI);
                valueSI = Math.Min(this.Max, valueSI);
                // we should convert velues to the visualisation format
                lastValidTypedText = visualUnitCs.GetStringFromSI(valueSI);
                lastValidSIValue = valueSI;
                lastValidText = lastValidTypedText;
            }

            Text = lastValidText;
            lastValidTypedValue = lastValidSIValue;

            return lastValidSIValue;

        }

        /// <summary>
        /// Used by the GUI Editor to determine if the values was changed by the user
        /// </summary>
        /// <returns>Boolean value for if the text was changed by the user</returns>
        public bool HasChanged()
        {
            if (TextNotModified())
                return false;

            double newSIValue = 0;
            if (!visualUnitCs.GetSIFromString(Text, ref newSIValue))
                return true;
            // Exact comparison: any difference in the parsed SI value counts as a change.
            return !lastValidSIValue.Equals(newSIValue);
        }

        /// <summary>
        /// Trigger the binding to set the new object SI value
        /// Used by the GUI Editor
        /// </summary>
        public void TriggerBinding()
        {
            double SI = this.GetAndValidateSIValue();

            this.isDuringSetValue = true;

            if (this.Type == VisualUnitTypeCs.kVisualUnitTypeInt)
                this.SetValue(IntValueProperty, (int)SI);

            this.SetValue(SIValueProperty, SI);

            this.isDuringSetValue = false;
        }

        /// <summary>
        /// Method used by Bindings to set a new SI Value on the Dependency Property
        /// It will keep the TextBox in Synch with the SIValue Dependency Property
        /// </summary>
        /// <param name="newSIValue">SI value to be set</param>
        public void SetSIValue(double newSIValue)
        {
            if (visualUnitCs is null)
                return;

            string scaleName = "";
            // The non-zero start value is kept because the call is said to misbehave without one;
            // the result is not used further here.
            double MetricsFactor = 11;/*Unkown issue when trying to call without default value*/
            visualUnitCs.GetScaleName(ref scaleName);
            visualUnitCs.GetPrecision(ref precision);
            visualUnitCs.GetMetricsFactor(ref MetricsFactor);
            scaleName = scaleName.Length > 0 ? " " + scaleName : "";

            // NaN means a mixed value and is shown as a mask of "*" characters; for int type
            // int.MinValue plays the same role.
            if (double.IsNaN(newSIValue))
                lastValidText = GenerateVarianceText(scaleName, precision);
            else if (Type == VisualUnitTypeCs.kVisualUnitTypeInt && newSIValue == int.MinValue)
                lastValidText = "*";
            else {
                // Clamping happens before formatting, so a bound value outside Min..Max is
                // displayed and stored clamped.
                newSIValue = Math.Min(this.Max, newSIValue);
                newSIValue = Math.Max(this.Min, newSIValue);
                if (visualUnitCs.RealUnitType() == UnitTypeCs.kUnitTypeDistance) {
                    //imperial..
                    switch (visualUnitCs.Format()) {
                        case UnitFormatCs.eImperialEngineering:
                            visualUnitCs.SI2ImperialEngineering(newSIValue, precision, ref lastValidText);
                            break;
                        case UnitFormatCs.eImperialArchitectural:
                            visualUnitCs.SI2ImperialArchitectural(newSIValue, precision, ref lastValidText);
                            break;
                        case UnitFormatCs.eFractionalInches:
                            visualUnitCs.SI2FractionalInches(newSIValue, precision, ref lastValidText);
                            break;
                        default:
                            // should not happen..not a valid imperial!
                            lastValidText = visualUnitCs.SI2Decimal(newSIValue, precision);
                            break;
                    }
                } else {
                    //decimal
                    lastValidText = visualUnitCs.SI2Decimal(newSIValue, precision);
                }
            }
            lastValidSIValue = newSIValue;
            Text = lastValidText;
        }

        /// <summary>
        /// Will generate the text for the variance field depending on the unit type
        /// </summary>
        /// <param name="scaleName"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public string GenerateVarianceText(string scaleName, int precision)
        {
            /*Add the scale name for Imperial variant*/
            switch (this.visualUnitCs.Format()) {
                case UnitFormatCs.eFractionalInches:
                    return precision > 0 ? "* */" + Math.Pow(2, precision).ToString("f0") + "\"" : "*\"";
                case UnitFormatCs.eImperialArchitectural:
                    return "*'" + " " + (precision > 0 ? "* */" + Math.Pow(2, precision).ToString("f0") + "\"" : "*\"");
                case UnitFormatCs.eImperialEngineering:
                    return "*'" + " *" + (precision > 0 ? "." + new string('*', precision) : "") + "\"";
                case UnitFormatCs.eDecimal:
                    break;
            }

            /*Adding the correct scale name*/
            return "*" + (precision > 0 ? "." + new string('*', precision) : "") + " " + scaleName;
        }

        /// <summary>
        /// Will determine if the SIValue is the empty value or not
        /// </summary>
        /// <returns></returns>
        public bool HasVariance()
        {
            // Must stay in step with the markers used in SetSIValue: int.MinValue for int type,
            // NaN otherwise.
            if (Type == VisualUnitTypeCs.kVisualUnitTypeInt)
                return lastValidSIValue == int.MinValue;

            return double.IsNaN(lastValidSIValue);
        }

        /// <summary>
        /// To determine if the Textual value of the TextBox has changed since the last time it was called
        /// Will take into account that "1 meter" equals "1m"... one has a space yet the other doesn't...
        /// </summary>
        /// <returns></returns>
        private bool TextNotModified()
        {
            if (visualUnitCs is null)
                return false;
            // For architectural and fractional-inch text the whole part and the fraction are
            // compared separately, so "1 1/2" and "11/2" are not taken as equal once spaces are
            // removed.
            bool isImperial = visualUnitCs.Format() == UnitFormatCs.eImperialArchitectural || visualUnitCs.Format() == UnitFormatCs.eFractionalInches;
            if (visualUnitCs.RealUnitType() == UnitTypeCs.kUnitTypeDistance & isImperial && Text.Contains("/") && lastValidText.Contains("/")) {
                //1/2mm  >> 0mm  
                //1 1/2mm etc.
                string fractionPart = "";
                string fractionPart2 = "";
                string decimalPart = "";
                string decimalPart2 = "";
                int i = 0;
                Boolean cFound = false;

                // Walks back from just before the last "/" to the space that ends the numerator,
                // splitting the text into whole part and fraction.
                i = Text.LastIndexOf("/") - 1; // yes, if it is a Hour, it will work also but will not be treated
                while (i >= 0) {
                    if (Text[i] != ' ')
                        cFound = true;
                    if (Text[i] == ' ' && cFound) {
                        break;
                    }
                    i--;
                }
                if (i == -1)
                    fractionPart = "";
                else
                    fractionPart = Text.Substring(0, i);
                fractionPart2 = Text.Substring(i + 1);
                i = 0;
                cFound = false;

                i = lastValidText.LastIndexOf("/") - 1; // yes, if it is a Hour, it will work also but will not be treated
                while (i >= 0) {
                    if (lastValidText[i] != ' ')
                        cFound = true;
                    if (lastValidText[i] == ' ' && cFound) {
                        break;
                    }
                    i--;
                }
                decimalPart = i > 0 ? lastValidText.Substring(0, i) : "";
                decimalPart2 = i >= 0 ? lastValidText.Substring(i + 1) : lastValidText;

                return string.Equals(fractionPart.Replace(" ", ""), decimalPart.Replace(" ", "")) && string.Equals(fractionPart2.Replace(" ", ""), decimalPart2.Replace(" ", ""));

            } else
                return string.Equals(Text.Replace(" ", ""), lastValidText.Replace(" ", ""));
        }

        /// <summary>
        /// Update the Textual value of the TextBox, to display the valueSI
        /// </summary>
        public virtual void Update()
        {
            SetSIValue(lastValidSIValue);
        }

        /// <summary>
        /// Used by the GUI Editor, to get the SI as a integer value
        /// </summary>
        /// <returns>SI Value, truncated to an int</returns>
        public int GetInt()
        {
            return (int)this.GetAndValidateSIValue();
        }

        /// <summary>
        /// Set the SI value of the Control to the provided value, and mark the control as 
        /// of int type (as this is the way to mark a control as Int)
        /// </summary>
        /// <param name="newValue"></param>
        public void SetInt(int newValue)
        {
            // Setting Type reloads the visual unit through OnControlTypeChanged before the value
            // is formatted.
            if (Type != VisualUnitTypeCs.kVisualUnitTypeInt)
                Type = VisualUnitTypeCs.kVisualUnitTypeInt;

            SetSIValue(newValue);
        }

        private void InitVisualUnit()
        {
            this.visualUnitCs = UnitManagerCs.GetGuiUnitManager().GetVisualUnit(this.Type);
            this.Refresh(false);
        }

        /// <summary>
        /// Re-renders the stored value; with bAlsoUpdateSource, a change larger than 1e-6 (e.g.
        /// from new Min or Max clamping) is written back to SIValueProperty.
        /// </summary>
        private void Refresh(bool bAlsoUpdateSource = false)
        {
            double valueBefore = this.lastValidSIValue;
            this.SetSIValue(this.lastValidSIValue);
            if (bAlsoUpdateSource && !this.lastValidSIValue.AlmostEquals(valueBefore, 1e-6))
                this.SetValue(SIValueProperty, this.lastValidSIValue);
        }

        public VisualUnitTypeCs GetVisualUnitType()
        {
            if (visualUnitCs is null)
                return VisualUnitTypeCs.kVisualUnitTypeChainage;

            return visualUnitCs.GetVisualUnitType();
        }

        private void PreviewMouseLeftButtonDownEventHandler(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The first click only focuses; handling it stops the caret placement from undoing the
            // SelectAll done on focus.
            if (!this.IsKeyboardFocusWithin) {
                e.Handled = true;
                this.Focus();
            }
        }

        private void GotFocusEventHandler(object sender, RoutedEventArgs e)
        {
            this.SelectAll();
        }

        #endregion
        #region Min Bounds
        public double Min {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        private static void OnMinChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            if (!(dependencyObject is null) && dependencyObject is UnitControl)
                (dependencyObject as UnitControl).Refresh(true);
        }

        public static readonly DependencyProperty MinProperty = DependencyProperty.Register(
            "Min", typeof(double), typeof(UnitControl),
            new FrameworkPropertyMetadata(double.MinValue, OnMinChanged));
        #endregion
        #region Max Bounds
        public double Max {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        private static void OnMaxChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            if (!(dependencyObject is null) && dependencyObject is UnitControl)
                (dependencyObject as UnitControl).Refresh(true);
        }

        public static readonly DependencyProperty MaxProperty = DependencyProperty.Register(
            "Max", typeof(double), typeof(UnitControl),
            new FrameworkPropertyMetadata(double.MaxValue, OnMaxChanged));
        #endregion
    }
}
